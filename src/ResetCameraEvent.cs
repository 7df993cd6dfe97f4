/*
 * Returns the camera to the puzzle view after an action. When action points or spells remain, it
 * restores the default light, offset perspective and sign queue, then tweens the camera to the
 * puzzle position before ending. Otherwise it only hides the cast sign (ending after its tween) or
 * ends at once. NextEvent goes to ClearPuzzleEvent when checkPuzzleAfterAttack is set, otherwise
 * to IdleEvent.
 */
using UnityEngine;
using DG.Tweening;

public class ResetCameraEvent : BumboEvent {

	public float transition_time = 0.5f;
	
	public override void Execute()
	{
		if (app.model.checkPuzzleAfterAttack)
		{
			app.view.puzzle.Show();
		}
		app.Notify("reset.camera", app.controller.eventsController);
		app.view.spellWand.gameObject.SetActive(false);
		
		if (app.model.actionPoints>0 || app.controller.SpellsAvailable())
		{
			if (!app.model.defaultLightOn) app.view.boxes.enemyRoom3x3.GetComponent<EnemyRoomView>().ChangeLight(EnemyRoomView.RoomLightScheme.Default,0.2f,true);
			if (!app.model.iOS) app.view.mainCamera.transitionToPerspective(CameraView.PerspectiveType.Offset, transition_time);
			
			app.controller.signController.ResetQueue();
			var anim = DOTween.Sequence()
				.Append(app.view.mainCameraView.transform.DOMove(app.model.cameraPuzzlePosition.position,transition_time))
				.Join(app.view.mainCameraView.transform.DORotate(app.model.cameraPuzzlePosition.rotation.eulerAngles,transition_time));

			if (app.view.castWhereSignView.activeSelf) app.view.castWhereSignView.GetComponent<CastWhereView>().HideSign();
				
			anim.AppendCallback(()=>{End();});
		}
		else if (app.view.castWhereSignView.activeSelf)
			app.view.castWhereSignView.GetComponent<CastWhereView>().HideSign().AppendCallback(()=>{End();});	
		else End();
    }
	public override BumboEvent NextEvent()
	{
		if (app.model.checkPuzzleAfterAttack)
	    {
		
			// Clearing the flag here makes the puzzle check happen once per attack.
			app.model.checkPuzzleAfterAttack = false;
	
			return new ClearPuzzleEvent();
		}
		return new IdleEvent();
	}
}
