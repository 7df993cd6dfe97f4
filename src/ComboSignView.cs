/*
 * Holds a reference to the sign's icon object for other code to reach.
 */
using UnityEngine;

public class ComboSignView : MonoBehaviour
{
   
    public GameObject icon;
  

}
