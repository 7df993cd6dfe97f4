/*
 * Attack events that each act on the head of app.model.combos. Bone, Tooth and Flick set a block
 * type and then run the ThrowAttackEvent base Execute, and Bone and Tooth also send a notification
 * first. Booger and Poop resolve the combo themselves by its level: small acts on
 * app.model.attackColumn, medium acts on columns 0 to 2, and Booger's top level hands off to
 * BoogerMegaAttackEvent. Every path that removes the combo calls End from a DOTween callback, so
 * the event finishes only after its timing completes.
 */
using UnityEngine;

using DG.Tweening;

/// <summary>
/// Bumbo attack event.
/// </summary>

public class BoneAttackEvent : ThrowAttackEvent
{


	public BoneAttackEvent()
	{}
	
	
	public override void Execute()
	{
		
		
		// The throw type is set before the base Execute call, so the base runs with Bone selected.
		SetThrowType(Block.BlockType.Bone);
		app.Notify("attack.bone",app.controller.eventsController);
		base.Execute();
		
	}
}



public class ToothAttackEvent : ThrowAttackEvent
{

	
	public ToothAttackEvent()
	{}
	
	public override void Execute()
	{
		
		
		SetThrowType(Block.BlockType.Tooth);
		app.Notify("attack.tooth",app.controller.eventsController);
		base.Execute();
		
	}

}

public class BoogerAttackEvent : ThrowAttackEvent
{
	


	public BoogerAttackEvent()
	{}

	public override void Execute()
	{	

		app.Notify("attack.booger",app.controller.eventsController);
		Sequence attack_sequence = DOTween.Sequence();
		
		// The amount is read now because the combo is removed before the animation plays; the
		// callback at the end of the throw uses this captured value.
		int damage_amount = app.model.combos[0].Amount;
		
		if (app.model.combos[0].ComboLevel == Combo.Level.Small ){

			//small attack is one column attack 
			Transform target_enemy = app.controller.ClosestEnemy(app.model.attackColumn);
			
			app.view.bumboThrow.transform.position = new Vector3(-0.1f, 0.66f, -5.6f);
			app.view.bumboThrow.transform.rotation = Quaternion.Euler(new Vector3(-0.1f, -55.88f, -5.6f));
			
			// This maps the column to a horizontal offset: column 0 gives -1.25, column 1 gives 0
			// and column 2 gives 1.25.
			float column_offset_x = (app.model.attackColumn-1f) * 1.25f;
			
			if (target_enemy != null ) {
				
				app.Notify("enemy.hurt",app.controller.eventsController);
				
				//reveal bumbo's torso and show the booger character
				app.view.bumboThrow.ChangeArm(Block.BlockType.Booger, app.model.characterSheet.bumboType); 
				
				// visible projectile
				ProjectileView projectile = GameObject.Instantiate(app.view.bumboProjectileBooger);
				projectile.transform.position = new Vector3(-0.1f + column_offset_x + 0.35f, 0.81f, -4.4f);
				projectile.transform.rotation = Quaternion.Euler(new Vector3(0,110.0f,0));
				
				// calculate the height for the projectile
				int target_row = 2 - app.controller.ClosestEnemy(app.model.attackColumn).GetComponent<Enemy>().battlefield_position.y;
			
				// The aim point is 0.5 above the enemy's position, and 1.25 above for any enemy
				// type other than Tiny.
				Vector3 target_pos = app.controller.ClosestEnemy(app.model.attackColumn).transform.position + new Vector3(0,0.5f,0);
				if(app.controller.ClosestEnemy(app.model.attackColumn).GetComponent<Enemy>().enemyType != Enemy.EnemyType.Tiny)
				{
					target_pos = target_pos + new Vector3(0,0.75f,0);
				}
				// Order of the throw: show the arm and move it while the camera turns, play the
				// sound, wind up with two rotations, step forward, release the projectile, then
				// fly it. The flight lasts 0.1 + target_row × 0.075 seconds, so an enemy at y 0
				// (row 2) takes 0.25 s and one at y 2 takes 0.1 s.
				attack_sequence.AppendCallback(()=>{
					app.view.bumboThrow.gameObject.SetActive(true);
				}).Append(app.view.bumboThrow.transform.DOMove(new Vector3(-0.1f + column_offset_x, 0.66f, -4.6f), 0.5f)
				          .SetEase(Ease.OutQuad))
					.Join(app.view.mainCameraView.transform.DOMove(new Vector3(0.5f + column_offset_x, 0.85f, -5.6f), 0.5f)
					      .SetEase(Ease.InOutQuad))
					.Join(app.view.mainCameraView.transform.DORotate(new Vector3(0,-12.5f,0), 0.5f)
					      .SetEase(Ease.InOutQuad))
					.AppendCallback(()=>{app.view.soundsView.BumboThrow();})
					.Append(app.view.bumboThrow.transform.DORotate(new Vector3(0,-42.0f,0), 0.2f)
					        .SetEase(Ease.InOutQuad))
					.Append(app.view.bumboThrow.transform.DORotate(new Vector3(0,-245.88f,0), 0.2f)
					        .SetEase(Ease.InOutQuad))
					.Append(app.view.bumboThrow.transform.DOMove(new Vector3(-0.2f  + column_offset_x, 0.66f, -5.1f), 0.2f)
					        .SetEase(Ease.InOutQuad))
					.AppendCallback(()=>{
						projectile.SetObject();
					})
					.Append(app.view.bumboThrow.transform.DORotate(new Vector3(0,-235.88f,0), 0.2f)
					        .SetEase(Ease.InOutQuad))
					.Append(projectile.transform.DOMove(new Vector3(column_offset_x, target_pos.y, target_pos.z), (0.1f+target_row * 0.075f), false)
					        .SetEase(Ease.Linear))
					.Join(projectile.transform.DORotate(new Vector3(0,110.0f,-199f), 0.1f + target_row * 0.075f)
					      .SetEase(Ease.Linear)) 
					.AppendCallback(()=>{
						// The projectile is destroyed before the damage message, so the hit lands
						// as the projectile disappears.
						Object.Destroy(projectile.gameObject);
					}).AppendCallback(()=>{
						target_enemy.SendMessage("Booger",damage_amount);
					})
					
					;
				
			} else {
				// On a miss no throw steps are added, and only the shared ending below plays
				// before End.
				app.Notify("miss.attack",app.controller.eventsController);
			
			}
		} else if (app.model.combos[0].ComboLevel == Combo.Level.Medium){
			
			// medium attack hits the closest enemy in every column
			for(short i=0;i<3;i++)
			{
				// Medium hits are instant, with no throw animation, and each deals 3 less than the
				// combo amount. For example, an amount of 5 deals 2 to the closest enemy in each
				// column that has one.
				if(app.controller.ClosestEnemy(i) != null)
					app.controller.ClosestEnemy(i).SendMessage("Booger",damage_amount-3);
					
			}
			
		} else {
			// The combo stays at index 0 and End is not called here, so the mega attack event
			// takes over the same combo.
			app.controller.eventsController.SetEvent(new BoogerMegaAttackEvent());
			return;
		}
		
		
		//  //done - let's end the turn and remove the booger from the stack
		app.model.combos.RemoveAt(0);
		
		Sequence seqEnding = DOTween.Sequence();
		
		if(app.view.castWhereSignView.activeSelf)
		{
			app.view.castWhereSignView.GetComponent<CastWhereView>().HideSign();
		}
	
		// These steps are added after any throw steps, so the arm returns and hides only after the
		// damage is sent, and End comes last.
		attack_sequence
			.Append(app.view.bumboThrow.transform.DOMove(new Vector3(-0.1f,0.66f, -5.6f), 0.25f)
			        .SetEase(Ease.InQuad))
			.AppendCallback(()=>{app.view.bumboThrow.gameObject.SetActive(false);})
			
			.AppendCallback(()=>{
				End();
			});
	}
}



public class PoopEvent : ThrowAttackEvent
{
	public PoopEvent()
	{
		
	}

	public override void Execute()
	{
		// A small poop acts only on the chosen column. A shielding entry gains health by the combo
		// amount, and any other entry drops down with that amount.
		if (app.model.combos[0].ComboLevel == Combo.Level.Small)
		{
			
			if(!app.view.shitView.availableShit[app.model.attackColumn].shielding)
			{
				app.view.shitView.availableShit[app.model.attackColumn].dropDown(app.model.combos[0].Amount);
			}
			else
			{
				app.view.shitView.availableShit[app.model.attackColumn].addHealth(app.model.combos[0].Amount);

			}
			
			
			app.view.soundsView.PlaySound(SoundsView.SoundName.Poop);
			// The combo is removed right away, but End waits 0.2 s.
			app.model.combos.RemoveAt(0);
			

			Sequence seqBlock = DOTween.Sequence();
			
			
			seqBlock.AppendInterval(0.2f)
				.AppendCallback(()=>{
					End(); 
				});
			
		}else if(app.model.combos[0].ComboLevel == Combo.Level.Medium)
		{
			for(short i=0;i<3;i++)
			{
				if(!app.view.shitView.availableShit[i].shielding)
				{
					app.view.shitView.availableShit[i].dropDown(app.model.combos[0].Amount);
				}
				else
				{
					app.view.shitView.availableShit[i].addHealth(app.model.combos[0].Amount);
					
				}
				
			}
			app.view.soundsView.PlaySound(SoundsView.SoundName.Poop);
			app.model.combos.RemoveAt(0);
			
			Sequence seqBlock = DOTween.Sequence();
			
			
			seqBlock.AppendInterval(0.2f)
				.AppendCallback(()=>{
					End(); 
				});
		}else{
			// At the top level every column gets a fixed 3, whatever the combo amount.
			for(short i=0;i<3;i++)
			{
				if(!app.view.shitView.availableShit[i].shielding)
				{
					app.view.shitView.availableShit[i].dropDown(3);
				}
				else
				{
					app.view.shitView.availableShit[i].addHealth(3);
					
				}
				
			}
			app.view.soundsView.PlaySound(SoundsView.SoundName.Poop);
			app.model.combos.RemoveAt(0);
			
			Sequence seqBlock = DOTween.Sequence();
			
			
			seqBlock.AppendInterval(0.2f)
				.AppendCallback(()=>{
					End(); 
				});
		}
			
		
		
	}
}



public class FlickAttackEvent : ThrowAttackEvent
{
	
	public FlickAttackEvent()
	{}

	public override void Execute()
	{
		// Unlike Bone and Tooth, no attack notification is sent before the base throw.
		SetThrowType(Block.BlockType.Flick);
		base.Execute();
	}
}
