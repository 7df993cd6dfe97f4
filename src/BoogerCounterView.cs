using TMPro;
using UnityEngine;

/// <summary>
/// Holds only the counter's label and has no behaviour of its own.
/// </summary>
public class BoogerCounterView : MonoBehaviour
{
    public TextMeshPro text;

    // Start is called before the first frame update
    void Start() { }

    // Update is called once per frame
    void Update() { }
}
