/*
 * Shows a random set of attack columns, one for each unit of the current room's width. Start
 * caches the first eight children and hides them. initalizeArrows picks columns at random without
 * repeats, gives each its index and an evenly spaced x position, and spawns a pooled clickable at
 * the same x. It then slides the whole group into view and hides the puzzle.
 */
using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;
using DG.Tweening;
using ScionEngine;

public class ActionColumnsController : BumboElement {
	public ActionColumnsController(){

	}
	// Use this for initialization
	private GodController g;
	List<GameObject> columns = new List<GameObject>();
	public string type;
	void Start () {
		g = GameObject.Find("Global").GetComponent<GodController>();
		// The object needs at least eight children, because GetChild throws for a missing index.
		for (int i = 0; i < 8; i++) {
			columns.Add(this.transform.GetChild(i).gameObject);
		}
		foreach (GameObject obj in columns) {
			obj.SetActive(false);
		}
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void initalizeArrows(float _time){
		List<GameObject> tempColumns = new List<GameObject>();
		for (int i = 0; i < 8; i++) {
			tempColumns.Add(columns[i]);
			columns[i].SetActive(false);
		}
		List<GameObject> chosenColumns = new List<GameObject>();
		MapRoom room = app.model.mapModel.currentRoom;
		int Width = room.width;
		for (int i = 0; i < Width; i++) {
			// Each pick is removed from tempColumns at the end of the pass, so a column is used
			// only once; the room width must not exceed eight.
			int randomInt = Random.Range(0, tempColumns.Count);
			chosenColumns.Add(tempColumns[randomInt]);
			tempColumns[randomInt].SetActive(true);
			tempColumns [randomInt].GetComponent<AttackColumnController> ().attackColumn = i;
			// Slots are 1.25 wide and centred on x=0: for width 3, i=0,1,2 give -1.25, 0 and 1.25.
			float arrowMid = (i - Width/2f)*1.25f + 0.625f;
			tempColumns[randomInt].transform.localPosition = new Vector3(arrowMid, 0f, 0f);
			GameObject newClickable = PoolManager.Pools["Pool"].Spawn("Clickable Column").gameObject;
			newClickable.transform.position = new Vector3(arrowMid,0f,0f);
			// Links the clickable to the visible column lying under it.
			newClickable.SendMessage("setAttackColumn", tempColumns[randomInt].gameObject);
			tempColumns.RemoveAt(randomInt);					
		}
		
		this.transform.DOMove(new Vector3(0f, 0.75f, -4.3f), _time, false);
		app.view.puzzle.Hide ();
	}
}
