/*
 * Runs the boss death: music, camera and GUI changes, killing every non-boss enemy, twenty gib
 * bursts on the boss and a final explosion. It then ends the event or creates boss rewards,
 * depending on floor and unlocks. Boom does the kill, pays the reward and clears battlefield
 * effects, and NextEvent recharges all spells before moving on to reward grabbing.
 */
using UnityEngine;
using DG.Tweening;
using PathologicalGames;

public class BossDyingEvent : BumboEvent {

	public BossDyingEvent() {}
	
	public override void Execute() {
		app.view.levelMusicView.PlayBeatBossMusic();
		if (!app.model.iOS) {
			app.view.mainCamera.transitionToPerspective(CameraView.PerspectiveType.Full, 0.5f);
		}
		
		if (app.view.puzzle.isActiveAndEnabled) app.view.puzzle.Hide();
		app.controller.HideGUI();

		Sequence s = DOTween.Sequence();
		s.Append(app.view.mainCameraView.transform.DOMove(new Vector3(0, 1.5f, -4.75f), 3).SetEase(Ease.InOutQuad))
		 .Join(app.view.mainCameraView.transform.DORotate(new Vector3(12.5f, 0, 0), 3).SetEase(Ease.InOutQuad));

		
		// Because the scan runs from the end, the boss ends up as the lowest-index enemy flagged
		// boss, or enemies[0] if none is flagged; every other enemy is told to die.
		Enemy boss = app.model.enemies[0];
		MonoBehaviour.print ("there are " + app.model.enemies.Count + " enemies");
		for (int i = app.model.enemies.Count - 1; i >= 0; i--) {
			if (app.model.enemies[i].boss){
				boss = app.model.enemies[i];
			} else {
				app.model.enemies[i].timeToDie();			
			}
		}
		
		
		Sequence death = DOTween.Sequence();
		// Twenty gib bursts 0.2 seconds apart take four seconds before the explosion, which is
		// followed by a three-second hold.
		for (short i=0; i<20; i++) {
			death.AppendInterval(0.2f).AppendCallback(delegate() {						
				boss.DeathGibs();
			});
		}

		death.AppendCallback(delegate() {			
			Boom(boss);
		})
			.AppendInterval(3);
		
		// On floors 1 to 3 the event ends directly while the matching unlock flag (0, 1 or 5) is
		// unset, and on floor 4 it always does; otherwise rewards are created and the camera moves
		// in.
		if ((app.model.characterSheet.currentFloor == 1 && !app.model.progression.unlocks[0]) || 
		    (app.model.characterSheet.currentFloor == 2 && !app.model.progression.unlocks[1]) ||
		    (app.model.characterSheet.currentFloor == 3 && !app.model.progression.unlocks[5]) ||
		    (app.model.characterSheet.currentFloor == 4))
		{
			death.AppendCallback(delegate() {
				End();
			});
		} else {
			//show character sheet, bag, board unlocked, boss reward, etc
			death.AppendCallback(delegate() {
				app.controller.CreateBossRewards();
			})
				.Append(app.view.mainCameraView.transform.DOMove(new Vector3(0, 0.3f, -3.27f), 0.25f))
				.Join(app.view.mainCameraView.transform.DORotate(new Vector3(-1.43f, 0, 0), 0.25f));
		}
	}
	
	public void Boom(Enemy _boss) {
		_boss.timeToDie();
		BoomView boom = PoolManager.Pools["Status Effects"].Spawn("Boom", _boss.enemySprites.transform.position + _boss.gibsPosition + new Vector3(0, 0.25f, -0.5f), Quaternion.Euler(new Vector3(-90, 0, 0))).GetComponent<BoomView>();
		boom.gameObject.SetActive(false);
		boom.Explode(app.controller.CalculateReward(), false);
		
		app.view.soundsView.BumboCelebrate();
		for (short i=0; i<app.model.aiModel.battlefieldEffects.Count; i++)
		{
			app.model.aiModel.battlefieldEffects[i].TimeToDie();
			app.model.aiModel.battlefieldEffects[i] = new EmptyBFEffect();
		}
	}
	
	public override BumboEvent NextEvent() {
		//reset all spell usage..
		for (short i=0; i<app.model.characterSheet.spells.Count;i++)
		{
			app.model.characterSheet.spells[i].ChargeSpell();
		}

		return new GrabBossRewardEvent();
	}
}
