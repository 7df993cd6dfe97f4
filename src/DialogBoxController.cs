/*
 * Start caches the first child as the fade panel and the second as the dialog, makes the fade
 * colour fully transparent and hides both. turnOn shows both, then over one second tweens the
 * alpha up and slides the dialog to its local origin. turnOff tweens the alpha to zero and slides
 * the dialog to local y 500, then Inactive hides both. Update copies shadedColor onto the
 * material, because the tweens only change the field and not the material.
 */
using UnityEngine;
using DG.Tweening;


public class DialogBoxController : MonoBehaviour
{
    public string dialogName;
    Color shadedColor;
    public GameObject fade, dialog;
    float alphaBuffer;


    // Start is called before the first frame update
    void Start()
    {
        // The fade colour is taken from the first child's material, so only the alpha is changed
        // later.
        shadedColor = transform.GetChild(0).GetComponent<Renderer>().material.color;
        shadedColor.a = 0.0f;
        alphaBuffer = 0.0f;

        fade = transform.GetChild(0).gameObject;
        dialog = transform.GetChild(1).gameObject;

        fade.GetComponent<Renderer>().material.color = shadedColor;
        fade.SetActive(false);
        dialog.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // alphaBuffer holds the last alpha written to the material, so the material is only
        // assigned again when a tween has changed the alpha.
        if (alphaBuffer != shadedColor.a)
        {
            fade.GetComponent<Renderer>().material.color = shadedColor;
            alphaBuffer = shadedColor.a;
        }
    }

    public void turnOn()
    {
        float _time = 1.0f;
        fade.SetActive(true);
        dialog.SetActive(true);
        // 200/256 is about 0.78, so the fade stays partly see-through.
        DOTween.To(() => shadedColor.a, x => shadedColor.a = x, 200.0f / 256.0f, _time);
        dialog.transform.DOLocalMove(new Vector3(0.0f, 0.0f, 0.0f), _time);
        
    }

    public void turnOff()
    {
        float _time = 1.0f;
        DOTween.To(() => shadedColor.a, x => shadedColor.a = x, 0.0f, _time);
        dialog.transform.DOLocalMove(new Vector3(0.0f, 500.0f, 0.0f), _time).OnComplete(Inactive);
        
    }

    /// <summary>
    /// Slides the dialog away without fading. Inactive then deactivates the fade panel at whatever
    /// alpha it has reached.
    /// </summary>
    public void hideDialog()
    {
        float _time = 1.0f;
        dialog.transform.DOLocalMove(new Vector3(0.0f, 500.0f, 0.0f), _time).OnComplete(Inactive);
    }
    void Inactive()
    {
        fade.SetActive(false);
        dialog.SetActive(false);
    }

}
