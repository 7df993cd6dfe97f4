/*
 * Moves the hurt figure back to bumboHurtOrigin and the camera to its default pose over one
 * second. It then ends and returns the follow-up event it was built with.
 */
using DG.Tweening;
using UnityEngine;

public class MonsterEndCounterEvent : BumboEvent {

	private BumboEvent nextEvent;

	public MonsterEndCounterEvent(BumboEvent _event)
	{
		nextEvent = _event;
	}

	public override void Execute()
	{
		
		app.view.bumboHurt.transform.DOMove(app.model.bumboHurtOrigin, 1f).SetEase(Ease.InOutSine);
		app.view.bumboHurt.transform.DORotate(new Vector3(0f,0f,-4.5f), 1f);

		Sequence move_seq = DOTween.Sequence();

		move_seq.Append(app.view.mainCameraView.transform.DOMove(new Vector3(0f, 2.3f,-4.3f), 1.0f))
			.Join(app.view.mainCameraView.transform.DORotate(new Vector3(46f, 0f, 0f), 1f)).AppendCallback(delegate {
			End();
		});
	}

	public override BumboEvent NextEvent()
	{
		return nextEvent;
	}

}
