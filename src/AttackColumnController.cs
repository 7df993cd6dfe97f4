/*
 * Handles mouse input on one attack column. Hovering moves a shared highlight to the column's x
 * and grows the column slightly. Leaving turns the highlight off and scales the column back. A
 * click despawns every clickable column, stores this column's index in the model, and slides the
 * group away, then ends the event and hides the column.
 */
using UnityEngine;
using PathologicalGames;
using DG.Tweening;

public class AttackColumnController : BumboElement {
	public int attackColumn;
	public AttackColumnController(){
		
	}
	// Use this for initialization
	private GodController g;
	public Vector3 initialScale;
	void Start () {
		g = GameObject.Find("Global").GetComponent<GodController>();
		initialScale = this.transform.localScale;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnMouseDown() {
		selectColumn();
	}
	
	void OnMouseEnter() {
		highlightColumn();
	}
	
	void OnMouseExit() {
		unhighlightColumn();
	}
	
	void outOfTheWay(){
		app.controller.eventsController.EndEvent();

		this.gameObject.SetActive(false);
		return;
	}

	public void highlightColumn(){
		GameObject.Find ("Column Highlight").SendMessage ("changeX", transform.position.x);
		this.transform.DOKill();
		
		this.transform.DOScale(initialScale+new Vector3(0.03f,0.03f,0.03f),0.25f).SetEase(Ease.OutQuad);
	}

	public void unhighlightColumn(){
		GameObject.Find ("Column Highlight").SendMessage ("turnOff");
		// Tweens back only when the scale has changed, so a plain exit does not kill other tweens
		// on the transform.
		if (initialScale != this.transform.localScale){
			this.transform.DOKill ();

			this.transform.DOScale (initialScale, 0.125f).SetEase (Ease.OutQuad);
		}
	}

	public void selectColumn(){
		GameObject[] clickableColumns = GameObject.FindGameObjectsWithTag("Clickable Column"); 
		
		foreach (GameObject column in clickableColumns){
			// Returns to the pool the clickables that ActionColumnsController.initalizeArrows
			// spawned.
			PoolManager.Pools["Pool"].Despawn(column.transform);	
		}		
		GameObject.Find ("Column Highlight").SendMessage ("turnOff");
		app.model.attackColumn = this.attackColumn;
		// outOfTheWay runs only after the 0.25-second slide has finished, so the event ends once
		// the columns are out of sight.
		GameObject.Find ("Attack Columns").transform.DOMove (new Vector3 (0f, 1.55f, -7.25f), 0.25f, false).OnComplete (outOfTheWay);
	}
}
