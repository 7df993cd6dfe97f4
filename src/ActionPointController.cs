/*
 * Drives an action-point bar that is capped at nine points. Reset and add set the target and tween
 * growingBuffer from zero up to it over one second. While growing is set, Update redraws each
 * frame with the floored buffer, and redrawing stops once that reaches actionPoints.
 * UpdateActionPoints scales the fill and sets the text, shaking on a drop and punching scale on a
 * rise. After a shake it starts a looping pulse when one or two points remain.
 */
using UnityEngine;
using DG.Tweening;

public class ActionPointController : MonoBehaviour {
	public float maxActionPoints;
	public float actionPoints;
	float pointWidth;
	float initialX;
	public Vector3 initialScale;
	public Vector3 barScale;
	GameObject APFull;
	GameObject APCount;
	public int bonusPoints;
	bool growing;
	float growingBuffer;
	float lastBuffer;
	Sequence pulsing;

	// Use this for initialization
	void Start () {
		APFull = this.transform.Find ("APFull").gameObject;
		APCount = this.transform.Find ("APCount").gameObject;
		initialScale = APFull.transform.localScale;
		barScale = new Vector3 (1.3f, 1.3f, 1.3f);
		growing = true;
		pulsing = DOTween.Sequence ();

	}
	
	public void Init(float _max_action_points){
	}

	// Update is called once per frame
	void Update () {
		if (growing) {
			UpdateActionPoints();
		}
	}
	public void ReduceActionPoint(){
		actionPoints -=1;
		UpdateActionPoints ();
	}
	
	public void EmptyActionPoints() {
		// Sets the count to one without redrawing; the bar changes only on the next
		// UpdateActionPoints call.
		actionPoints = 1;
	}
	
	public void ResetActionPoints(){
		// Bonus points are used up by a single reset, and the total is clamped: max 8 plus bonus 3
		// gives 9.
		actionPoints = maxActionPoints+bonusPoints;
		bonusPoints = 0;
		if (actionPoints > 9) actionPoints = 9;
		growing = true;
		growingBuffer = 0f;
		// The buffer climbs linearly; with a target of 6 the floored value shown steps up about
		// every sixth of a second.
		DOTween.To( ()=> growingBuffer, x=> growingBuffer = x, actionPoints, 1.0f).SetEase(Ease.Linear);
		// Stops any shake or punch still running on the bar's transform before the regrowth is
		// drawn.
		this.transform.DOKill ();
	}
	
	public void addActionPoints(int _action_points){
		actionPoints += _action_points;
		bonusPoints = 0;
		if (actionPoints > 9) actionPoints = 9;
		growing = true;
		growingBuffer = 0f;
		DOTween.To( ()=> growingBuffer, x=> growingBuffer = x, actionPoints, 1.0f).SetEase(Ease.Linear);
		this.transform.DOKill ();
	}
	
	//updates Action Point bar to reflect loss of Action Point
	public void UpdateActionPoints(){
		float num;
		if (growing){
			num = Mathf.Floor (growingBuffer);
		}
		else{
			num = actionPoints;
		}
		// num/9 is the filled fraction, and texture tiling and x scale shrink together: 3 points
		// gives a third of each.
		APFull.GetComponent<Renderer>().material.mainTextureScale = new Vector2(num/9, 1);
		APFull.transform.localScale = new Vector3 (initialScale.x*(num/9), initialScale.y, initialScale.z);
		APFull.transform.localPosition = new Vector3 (initialX-(9-num)*0.5f*pointWidth, APFull.transform.localPosition.y, APFull.transform.localPosition.z);
		APCount.GetComponent<TextMesh>().text = num+ "";
		// lastBuffer is the count drawn last time: a drop shakes the bar, and a rise punches its
		// scale, once for each whole step while growing.
		if (lastBuffer > num) {
			this.transform.DOKill ();
			this.transform.DOShakePosition(0.3f, new Vector3(18, 8, 0f), 40, 90f, false, true).SetEase(Ease.OutQuad).OnComplete (onReduceActionPoint);
		}
		else if (lastBuffer < num) {
			this.transform.DOKill ();
			this.transform.localScale = barScale;
			this.transform.DOPunchScale (new Vector3(0.1f, 0.1f, 0f), 0.2f, 10, 1f);
		}
		// The exact compare works because the tween ends on the whole-number target, so the floor
		// of the buffer equals it.
		if (num == actionPoints) growing = false;
		lastBuffer = num;
	}

	void onReduceActionPoint(){
		pulsing.Kill ();
		pulsing = DOTween.Sequence ();
		// Pulses faster at one point than at two; for any other count the sequence is left empty,
		// and the next call kills the previous loop.
		if (actionPoints== 2) {
			pulsing.Append(this.transform.DOPunchScale (new Vector3(0.1f, 0.1f, 0.1f), 0.33f, 10, 1f).SetDelay(0.45f));
			pulsing.SetLoops (-1, LoopType.Restart);
		}
		if (actionPoints == 1) {
			pulsing.Append(this.transform.DOPunchScale (new Vector3(0.1f, 0.1f, 0.1f), 0.15f, 10, 1f).SetDelay(0.25f));
			pulsing.SetLoops (-1, LoopType.Restart);
		}
		pulsing.Play ();
	}
}
