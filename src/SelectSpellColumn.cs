/*
 * Puts the game into column choice for the current spell: it shows the cancel button over the
 * spells, the bowling arrow and the cast sign, lights the room for choosing, hides the GUI and
 * puzzle and turns the camera. Only as many clickable columns as the room is wide are enabled,
 * centred and renumbered from zero, and enemies the spell cannot hit are tinted. The next event is
 * a bare BumboEvent.
 */
using UnityEngine;
using System;
using DG.Tweening;
using System.Collections.Generic;

public class SelectSpellColumn: BumboEvent {
    public SelectSpellColumn() { }
    
	public override void Execute() {
		app.view.GUICamera.GetComponent<GUISide>().cancelView.Show(CancelView.Where.OverSpells);
		app.view.GUICamera.GetComponent<GUISide>().cancelView.SetColliderActive(true);
		app.view.bowlingArrowView.Show();

		//show the spell sign
		app.view.castWhereSignView.GetComponent<CastWhereView>().ShowSign(app.model.spellModel.currentSpell);
		app.view.boxes.enemyRoom3x3.GetComponent<EnemyRoomView>().ChangeLight(EnemyRoomView.RoomLightScheme.Choose, 1f, true);
		app.controller.HideGUI();
		app.view.puzzle.Hide();

		if (!app.model.iOS) {
			app.view.mainCamera.transitionToPerspective(CameraView.PerspectiveType.Full, 0.33f);
		}

		app.controller.mainCameraController.ColumnSelectAngle();

		// Inactive views split evenly on both sides: with 5 column views and a room 3 wide,
		// column_counter is 1 and offset_column_end is 3, so views 1 to 3 are enabled as columns 0
		// to 2.
		short column_counter = (short) ((app.view.clickableColumnViews.Length - app.model.mapModel.currentRoom.width) / 2);
		short offset_column_end = (short) (app.view.clickableColumnViews.Length - column_counter - 1);

		short counter = 0;
		for (short i=0; i<app.view.clickableColumnViews.Length; i++)
		{
			if (i >= column_counter && i <= offset_column_end)
			{
				app.view.clickableColumnViews[i].gameObject.SetActive(true);
				// Active views get consecutive column numbers, so column 0 is the leftmost enabled
				// view.
				app.view.clickableColumnViews[i].column = counter;
				counter++;
			}
			else
			{
				app.view.clickableColumnViews[i].gameObject.SetActive(false);
			}
		}
		
		//show the tints across legal enemies
		SpellElement spell = app.model.spellModel.currentSpell;
		
		// Tinting marks the enemies outside each spell's reach; the full-column case tints
		// nothing.
		switch (spell.Target)
		{
            case SpellElement.TargetType.FirstInSelectedColumn:
            	//highlight first types...
            	List<Transform> first_visited = new List<Transform>();
            	for (int i=0; i<3; i++) {
            		// ClosestEnemy gives one reachable enemy per column; any enemy whose transform
            		// is not among these three is tinted.
            		first_visited.Add(app.controller.ClosestEnemy(i));
            	}

            	for(int i=0; i < app.model.enemies.Count; i ++) {
					if (first_visited.IndexOf(app.model.enemies[i].transform) < 0) {
						app.model.enemies[i].GetComponent<Enemy>().ShowTint(true);
					}			
				}

            	break;
            case SpellElement.TargetType.LastInSelectedColumn:

            	List<Transform> last_visited = new List<Transform>();
            	for (int i=0; i<3; i++) {
            		// This case keeps the same rule but uses the furthest enemy of each column.
            		last_visited.Add(app.controller.FurthestEnemy(i));
            	}
            	
            	for(int i=0; i < app.model.enemies.Count; i ++) {
					if (last_visited.IndexOf(app.model.enemies[i].transform) < 0) {
						app.model.enemies[i].GetComponent<Enemy>().ShowTint(true);
					}			
				}
 
            	break;
            case SpellElement.TargetType.FullSelectedColumn:
            	//highlight entire column
            	break;
            case SpellElement.TargetType.FirstRowInSelectedColumn:

            	List<Transform> first_row_visited = new List<Transform>();
            	for (int i=0; i<3; i++) {
            		// Only the row at roomHeight - 1 counts; its air and ground occupants are both
            		// kept unless flagged passthrough, and every enemy outside that set is tinted.
            		int index = app.model.aiModel.roomHeight - 1;
            		if (app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[i, index]].owner_air!=null &&
            		    app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[i, index]].owner_air.GetComponent<Enemy>().passthrough == false)
            		{
            			first_row_visited.Add(app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[i, index]].owner_air.transform);
            		}
            		if (app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[i, index]].owner_ground!=null&&
            		    app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[i, index]].owner_ground.GetComponent<Enemy>().passthrough == false)
            		{
            			first_row_visited.Add(app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[i, index]].owner_ground.transform);
            		}
            	}
            	for(int i=0; i < app.model.enemies.Count; i ++) {
					if (first_row_visited.IndexOf(app.model.enemies[i].transform) < 0) {
						app.model.enemies[i].GetComponent<Enemy>().ShowTint(true);
					}			
				}
            	
            	break;

		}
	}

	public override BumboEvent NextEvent()
	{
		return new BumboEvent();
	}
}
