/*
 * changeX stores a target x and fades the Light up. FixedUpdate then jumps the object to that x on
 * the next physics step, with no interpolation. turnOn and turnOff tween the Light intensity to 1
 * or 0 over 0.5 seconds.
 */
using UnityEngine;
using DG.Tweening;

public class ColumnHighlightController : MonoBehaviour
{
    public float currentX;
    public float newX;
    
    // Start is called before the first frame update
    void Start()
    {
        currentX = 0.0f;
        newX = 0.0f;
    }



    // Update is called once per frame
    void Update()
    {


    }

    private void FixedUpdate()
    {

        // The object only moves when a new target differs from the last applied x.
        if(currentX != newX)
        {
            currentX = newX;
            transform.position = new Vector3(currentX, transform.position.y,transform.position.z);
        }

    }

    void changeX(float _newx)
    {
        newX = _newx;
        turnOn();
    }

    void turnOn()
    {
        DOTween.To(() => GetComponent<Light>().intensity, x => GetComponent<Light>().intensity = x, 1.0f, 0.5f);
    }

    void turnOff()
    {
        DOTween.To(() => GetComponent<Light>().intensity, x => GetComponent<Light>().intensity = x, 0.0f, 0.5f);
    }


    
    

}
