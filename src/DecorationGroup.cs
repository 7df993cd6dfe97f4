/*
 * Serializable set of decoration prefabs paired with a maximum option count.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class DecorationGroup {
    public int maxOptions;
    public List<GameObject> decoration;
}
