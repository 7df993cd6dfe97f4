using UnityEngine;
using UnityEngine.UI;

public class MaxTimeController : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {

        gameObject.GetComponent<Text>().text = "Max Time: " + GameObject.Find("TimeSlider").GetComponent<Slider>().value + " sec";
    }

    // Update is called once per frame
    void Update()
    {

        // Rebuilt every frame so the label follows the slider. Needs an object named "TimeSlider".
        gameObject.GetComponent<Text>().text = "Max Time: " + GameObject.Find("TimeSlider").GetComponent<Slider>().value + " sec";
    }
}
