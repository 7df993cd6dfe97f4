using UnityEngine;

/// <summary>
/// The menu music object; the tutorial's end removes it before going back to the title.
/// </summary>
public class Music : MonoBehaviour
{
}
