/*
 * Each frame, after Update, sets the _Color of every active child mesh renderer's material to the
 * tint color, or restores the color recorded the first time that renderer was seen. Tint and
 * NoTint only change the flag LateUpdate reads.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectTinter : MonoBehaviour {
    /// <summary>
    /// Keyed by renderer instance ID. Each entry is written once, before any tint is applied in
    /// that pass.
    /// </summary>
    private Dictionary<int, Color> original_colors = new Dictionary<int, Color>();
    private bool tinted = false;
    public Color tintColor;

    public void Tint(Color _tint_color) {
        tintColor = _tint_color;
        tinted = true;
    }

    public void NoTint() {
        tinted = false;
    }

    void LateUpdate() {
        // The true argument includes inactive children, but the check below skips them, so they
        // get no entry until they are active.
        var objects = GetComponentsInChildren(typeof(MeshRenderer), true);
        foreach (MeshRenderer renderer in objects) {
            if (renderer.gameObject.activeInHierarchy) {
                int id = renderer.GetInstanceID();
                if (renderer.material.HasProperty("_Color")) {
                    if (!original_colors.ContainsKey(id))
                        original_colors[id] = renderer.material.GetColor("_Color");
                    if (tinted) {
                        renderer.material.SetColor("_Color", tintColor);
                    }
                    else {
                        renderer.material.SetColor("_Color", original_colors[id]);
                    }
                }
            }
        }
    }

}
