/*
 * Animates a torch. The texture offset steps through four quarter-width frames driven by real
 * time, while the child light's intensity drifts between random targets through a self-chaining
 * tween.
 */
using UnityEngine;
using DG.Tweening;

public class TorchFireController : MonoBehaviour {

	private Material material;
	private Light torchlight;
	private int lastState;
	Vector3 initialPosition;
	float intensity;
	public float animationSpeed;
	public float animationOffset;
	// Use this for initialization
	void Start () {
		material = GetComponent<Renderer> ().material;
		float x = Mathf.Floor ((animationOffset + Time.realtimeSinceStartup * animationSpeed) % 4) * .25f;
		material.mainTextureOffset = new Vector2(x, 0f);
		torchlight = GetComponentInChildren<Light> ();
		intensity = Random.Range(0.5f, 0.77f);
		newFireValue ();
	}
	
	// Update is called once per frame
	void Update () {
		// Frame = floor((offset + time × speed) mod 4): with offset 1, speed 8 and time 0.4, 4.2
		// mod 4 = 0.2, so the frame is 0 and the x offset is 0.
		int state = Mathf.FloorToInt ((animationOffset + Time.realtimeSinceStartup * animationSpeed) % 4);
		material.mainTextureOffset = new Vector2(state * 0.25f, 0f);
		torchlight.intensity = intensity;
	}

	void newFireValue() {
		float time = Random.Range(0.45f, 0.75f);
		// OnComplete calls newFireValue again, so a new fade of 0.45 to 0.75 s toward a value from
		// 0.5 to 0.77 starts each time one ends.
		DOTween.To(()=> intensity, x=> intensity = x, Random.Range(0.5f, 0.77f), time).SetEase(Ease.InOutSine).OnComplete(newFireValue);
	}
}
