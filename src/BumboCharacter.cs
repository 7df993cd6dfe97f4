/*
 * Serializable bundle of one character's scene objects, editable as one inspector entry.
 */
using System;
using UnityEngine;


[Serializable]
public class BumboCharacter
{
    public GameObject bumboSelect;
    public GameObject[] makeNotKinetic;
    public GameObject spells;
}
