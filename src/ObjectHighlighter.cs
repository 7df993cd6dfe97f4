using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each frame it pushes the highlight state onto every active child MeshRenderer that has an
/// emission colour.
/// </summary>
public class ObjectHighlighter : BumboElement
{
    /// <summary>
    /// Keyed by renderer instance ID and filled once per renderer, so the first colour seen is what
    /// Lowlight restores.
    /// </summary>
    Dictionary<int, Color> original_emission_colors = new Dictionary<int, Color>();
    bool highlighted = false;
    public Color highlightColor;

    public void Highlight(Color _highlight_color)
    {
        highlightColor = _highlight_color;
        highlighted = true;
    }

    public void Lowlight()
    {
        highlighted = false;
    }
    
    void LateUpdate() {
        // This runs every frame and includes inactive children, so renderers enabled later are
        // picked up too.
        Component[] renderers = GetComponentsInChildren(typeof(MeshRenderer),true);
        for (int i = 0; i < renderers.Length; i++) {
            MeshRenderer renderer = (MeshRenderer)renderers[i];
             if (renderer.gameObject.activeInHierarchy) //Only enable if it is active. If we enable and it is not active, giving a unity exception error
             {
                int id = renderer.GetInstanceID();
            
                 // renderer.material gives this renderer its own material copy, so other objects
                 // sharing the material are not tinted.
                 if (renderer.material.HasProperty("_EmissionColor")) { //If the emission color is not supported on the object, skip it. Otherwise, we get a shader error
                     if (!original_emission_colors.ContainsKey(id))
                     {
                         // This is recorded before any highlight colour is written, or the restore
                         // would bring back the highlight.
                         original_emission_colors[id] = renderer.material.GetColor("_EmissionColor"); //Grab the emission color from the object's material
                     }
 
                     if (highlighted)
                     {
                         renderer.material.EnableKeyword("_EMISSION"); //Enable the emission in the material
                         renderer.material.SetColor("_EmissionColor", highlightColor); //Change the emission color in the material
                     }
                     else
                     {
                         renderer.material.DisableKeyword("_EMISSION"); //Disable the emission in the material
                         renderer.material.SetColor("_EmissionColor", original_emission_colors[id]); //Change the emission color in the material
                     }
                 }
             }
        }
    }
}
