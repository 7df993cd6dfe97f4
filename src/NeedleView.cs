/*
 * Shows one needle for sale: SetNeedle stores its appearance and price, picks the matching texture
 * column and moves the needle mesh into the holder slot for that appearance. A click sends
 * "acquire.needle" with this object through app.Notify until Disappear marks the view and destroys
 * it.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class NeedleView : BumboElement {

    public GameObject needleGameObject;
    public Transform[] transforms;
    public int price;

    NeedleController.Appearance look;
    bool disappearing;

    List<Vector3> appearancePosition = new List<Vector3>() {
        new Vector3(0.0200f, 0.0084f, -0.0021f),
        new Vector3(0.0070f, 0.0390f, -0.0021f),
        new Vector3(-0.023f, 0.1020f, -0.0020f),
        new Vector3(-0.023f, 0.1020f, -0.0020f),
    };

    List<Quaternion> appearanceRotation = new List<Quaternion>() {
        Quaternion.Euler(new Vector3(125.6f, 96.100f, -90f)),
        Quaternion.Euler(new Vector3(137.1f, -279.357f, -102.157f)),
        Quaternion.Euler(new Vector3(-41.6f, -115.000f, -90f)),
        Quaternion.Euler(new Vector3(-109.9f, 94.4000f, -104.8f)),

    };

    public NeedleController.Appearance needleAppearance {
        get { return look; }
    }

    // Clicking on the needle.
    void OnMouseDown() {
        // Unity destroys the object only at the end of the frame, so this flag ignores clicks that
        // arrive after Disappear.
        if (!disappearing) {
            app.Notify("acquire.needle", gameObject);
        }
    }

	public void SetNeedle(NeedleController.Appearance _appearance, int _price) {
        // The enum value picks both the texture column and the holder slot; for example, value 2
        // gives offset 0.6666 and parent transforms[2].
        look = _appearance;
        price = _price;
        disappearing = false;

        // Changing the appearance of the needle.
        needleGameObject.GetComponent<MeshRenderer>().material.SetTextureOffset("_MainTex", new Vector2((int)_appearance * 0.3333f, 0f));

        // Setting the correct position inside the metal holder.
        needleGameObject.transform.parent = transforms[(int)needleAppearance];
        // Resetting the local pose places the needle at its new parent's origin with a fixed
        // orientation.
        needleGameObject.transform.localPosition = Vector3.zero;
        needleGameObject.transform.localRotation = Quaternion.Euler(new Vector3(90f, 180f, 0f));
	}

    public void Disappear() {
        disappearing = true;
        Destroy(gameObject);
    }
}
