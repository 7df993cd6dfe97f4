/*
 * Decides how the head combo is aimed. A small combo starts column picking: it hides the puzzle
 * and GUI, turns the camera, enables only the clickable columns that fit the current room's width,
 * and for throw types tints enemies that are not the closest in a column. Any other level skips
 * picking and goes through SkipThrow, which maps the combo type to its attack event. When no
 * combos remain, SkipThrow picks an AttackSpellEvent, or a NextComboEvent for a defense spell.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
using Boomlagoon.JSON;

/// <summary>
/// Select column event.
/// </summary>
public class SelectColumnEvent : BumboEvent 
{




	public SelectColumnEvent()
	{


		
	}

	public override void Execute() 
	{
		// With no combos queued, Execute does nothing.
		if(app.model.combos.Count>0)
		{
			
			string cues = "Combos still queued are:";

			for(short i=0;i<app.model.combos.Count;i++)
			{
				cues = cues +" "+app.model.combos[i].Type.ToString()+ (".");
				
			}
			
			if(app.model.combos[0].ComboLevel ==Combo.Level.Small)
			{
				app.view.bowlingArrowView.Show();
				if(!app.view.castWhereSignView.activeSelf)
				app.view.castWhereSignView.GetComponent<CastWhereView>().ShowSign();
				
				app.view.boxes.enemyRoom3x3.GetComponent<EnemyRoomView>().ChangeLight(EnemyRoomView.RoomLightScheme.Choose, 1f, true);

				app.controller.HideGUI();
				app.view.puzzle.Hide();
				if(!app.model.iOS)
					app.view.mainCamera.transitionToPerspective(CameraView.PerspectiveType.Full, 0.33f);
				app.controller.mainCameraController.ColumnSelectAngle();
				app.controller.signController.CastCombo(0.5f);
				
				// The room is centred among the clickable columns. For example, 5 views and a room
				// width of 3 give a left bound of 1 and a right bound of 3, so views 1 to 3 are
				// enabled.
				short colLeftIneligible = (short)((app.view.clickableColumnViews.Length - app.model.mapModel.currentRoom.width)/2);
				short colRightIneligible = (short) (app.view.clickableColumnViews.Length-colLeftIneligible-1);
				
				
				short enabledcolumnindex = 0;
				for(short i=0;i<app.view.clickableColumnViews.Length;i++)
				{
					if(i>=colLeftIneligible && i<=colRightIneligible)
					{
						
						app.view.clickableColumnViews[i].gameObject.SetActive(true);
						// Enabled views are renumbered from 0, so the leftmost column inside the
						// room reports column 0.
						app.view.clickableColumnViews[i].column = enabledcolumnindex;
						
						enabledcolumnindex++;
						
					}else{
						
						app.view.clickableColumnViews[i].gameObject.SetActive(false);
					}
					
					
				}
				
				// Poop is not in this list, so choosing a column for it tints no enemies.
				if( app.model.combos[0].Type == Block.BlockType.Bone ||  app.model.combos[0].Type == Block.BlockType.Booger || app.model.combos[0].Type == Block.BlockType.Tooth || app.model.combos[0].Type == Block.BlockType.Flick) 
				{  //show the tint over outer enemies but not in the 3 valid rows
					
					List<Transform> validEnemies = new List<Transform>();
					
					for(int c =0;c<3;c++)
					{
						// This may hold nulls for empty columns. An enemy is left untinted only if
						// its transform is one of the three closest enemies.
						validEnemies.Add(app.controller.ClosestEnemy(c));
					}
					
					
					for(int c=0;c<app.model.enemies.Count;c++)
					{
						if(validEnemies.IndexOf(app.model.enemies[c].transform)<0)
						{
							app.model.enemies[c].GetComponent<Enemy>().ShowTint(true);	
						}
						
					}  
				}
				
			}else
			{
				app.view.bowlingArrowView.Hide();
				app.controller.RemoveTint();
				if(app.view.castWhereSignView.activeSelf)
				{
						// While the sign is visible, the next event is set only after its hide
						// sequence finishes.
						app.view.castWhereSignView.GetComponent<CastWhereView>().HideSign().AppendCallback(()=>
						         {
							app.controller.eventsController.SetEvent(SkipThrow());
						});  
				}else{
					app.controller.eventsController.SetEvent(SkipThrow());
					
				}
			}
		}
	}



	public BumboEvent SkipThrow()
	{

		// The queue display is updated before the next attack is chosen.
		app.controller.signController.UpdateQueue();
		
		if(app.model.combos.Count>0)
		{
			app.view.boxes.enemyRoom3x3.GetComponent<EnemyRoomView>().ChangeLight(EnemyRoomView.RoomLightScheme.Default, 0.5f, true);
		switch (app.model.combos[0].Type)
		{
			case Block.BlockType.Bone:
			return new BoneAttackEvent();
			case Block.BlockType.Tooth:
			return new ToothAttackEvent();
			case Block.BlockType.Booger:
			return new BoogerAttackEvent();
			case Block.BlockType.Poop:
			return new PoopEvent();
			case Block.BlockType.Flick:
			return new FlickAttackEvent();
			default:
			// A type with no case here gets a plain BumboEvent.
			return new BumboEvent();
		}
			
		}else if(app.model.spellModel.currentSpell.Category != SpellElement.SpellCategory.Defense)
		{
			
			app.view.boxes.enemyRoom3x3.GetComponent<EnemyRoomView>().ChangeLight(EnemyRoomView.RoomLightScheme.Default, 0.5f, true);
			return new AttackSpellEvent();
		}
		else
		{
					// A defense spell skips the attack spell and moves to the next combo.
					return new NextComboEvent();
		}
	}


	public override BumboEvent NextEvent() 
	{

		
		return new BumboEvent();
	}
}
