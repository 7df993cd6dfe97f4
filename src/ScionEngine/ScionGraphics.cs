/*
 * Draws a screen-filling quad with one pass of a material, the usual way to run a post-processing
 * shader pass. One overload draws to the current render target, and the other binds dest first.
 * Both push and pop the GL matrix so the caller's matrices come back afterwards.
 */
using UnityEngine;

namespace ScionEngine{
//------------------------------------------------------------------------------------------------------------------------
public class ScionGraphics {
    
    public static void Blit(Material fxMaterial, int passNr) {
        GL.PushMatrix();
        // LoadOrtho maps 0..1 to the viewport, so the unit quad covers it and its UVs match the
        // corners.
        GL.LoadOrtho(); // normalized

        // SetPass must come before GL.Begin so the quad is drawn with this pass.
        fxMaterial.SetPass(passNr);
        GL.Begin(GL.QUADS);
        GL.MultiTexCoord2(0, 0.0f, 0.0f); GL.Vertex3(0.0f, 0.0f, 0.0f); // BL
        GL.MultiTexCoord2(0, 1.0f, 0.0f); GL.Vertex3(1.0f, 0.0f, 0.0f); // BR
        GL.MultiTexCoord2(0, 1.0f, 1.0f); GL.Vertex3(1.0f, 1.0f, 0.0f); // TR
        GL.MultiTexCoord2(0, 0.0f, 1.0f); GL.Vertex3(0.0f, 1.0f, 0.0f); // TL
        GL.End();

        GL.PopMatrix();
    }

    public static void Blit(RenderTexture dest, Material fxMaterial, int passNr){
        // dest stays the active render target after the method returns.
        Graphics.SetRenderTarget (dest);
        GL.PushMatrix();
        GL.LoadOrtho(); // normalized
        
        fxMaterial.SetPass(passNr);
        GL.Begin(GL.QUADS);
        GL.MultiTexCoord2(0, 0.0f, 0.0f); GL.Vertex3(0.0f, 0.0f, 0.0f); // BL
        GL.MultiTexCoord2(0, 1.0f, 0.0f); GL.Vertex3(1.0f, 0.0f, 0.0f); // BR
        GL.MultiTexCoord2(0, 1.0f, 1.0f); GL.Vertex3(1.0f, 1.0f, 0.0f); // TR
        GL.MultiTexCoord2(0, 0.0f, 1.0f); GL.Vertex3(0.0f, 1.0f, 0.0f); // TL
        GL.End();
        
        GL.PopMatrix();
    }
}
}
