/*
 * Counts down from maxtime and shows the value on the TextMesh to one decimal, but only after
 * enableTimer and only while the global status is "idle" or "switch tiles".
 */
using UnityEngine;

public class TimerController : MonoBehaviour {
	
	private bool isenabled = false;
	public float maxtime;
	private float timeleft;
	private GodController g;

	// Use this for initialization
	void Start () {
	
	}

	void Awake() {
		timeleft = maxtime;
		gameObject.GetComponent<TextMesh>().text = timeleft.ToString("F1");
		g = GameObject.Find("Global").GetComponent<GodController>();
	}
	// Update is called once per frame
	void Update () {
		if (isenabled && onRightStatus()) {

			timeleft -= Time.deltaTime;	

			// Clamps at zero and stops: 0.3 s left with a 0.5 s frame would read -0.2, so the
			// timer shows 0.0 and stays disabled.
			if (timeleft < 0) {
				timeleft = 0;
				isenabled = false;
			}
			gameObject.GetComponent<TextMesh>().text = timeleft.ToString("F1");
		}
	}

	bool onRightStatus() {
		if (g.status == "idle" || g.status =="switch tiles")
			return true;
		return false;
	}

	public void enableTimer() {
		isenabled = true;
	}

	public bool isEnabled() {
		return isenabled;
	}

	public void addToTimer(float add_time) {
		// Adding time does not re-enable a timer that has already run out.
		timeleft += add_time;
	}
	
	public bool timeLeft() {
		if (timeleft > 0) {
			return true;
		}
		return false;
	}
}
