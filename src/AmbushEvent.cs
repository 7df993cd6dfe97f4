/*
 * Shows the ambush warning, slides it up, holds it, then slides it down and hides it, before
 * handing the turn to the monsters. The animation plays on its own while the event chain moves on.
 */
using UnityEngine;
using DG.Tweening;

public class AmbushEvent : BumboEvent {
	
	public AmbushEvent () : base () {
	}
	public override void Execute () {
		app.view.ambushWarning.SetActive (true);
		Sequence seq = DOTween.Sequence ();
		if (app.model.iOS) {
			app.view.ambushWarning.transform.localPosition = new Vector3 (0.59f, -2.37f, 0.91f);
		} else {
			app.view.ambushWarning.transform.localPosition = new Vector3 (1.13f, -2.37f, 0.91f);
		}
		seq.AppendCallback (()=>{
			app.view.soundsView.PlaySound (SoundsView.SoundName.EnemiesPriming);
		}).Append (app.view.ambushWarning.transform.DOLocalMove (new Vector3 (app.view.ambushWarning.transform.localPosition.x, 
			app.view.ambushWarning.transform.localPosition.y + 0.6f, app.view.ambushWarning.transform.localPosition.z), 0.5f).SetEase (Ease.OutQuad))
			.AppendInterval (1.25f).Append (app.view.ambushWarning.transform.DOLocalMove (new Vector3 (app.view.ambushWarning.transform.localPosition.x, 
				app.view.ambushWarning.transform.localPosition.y - 0.6f, app.view.ambushWarning.transform.localPosition.z), 0.5f).SetEase (Ease.InQuad)).AppendCallback (()=>{
			app.view.ambushWarning.SetActive (false);
		});
		// End is called at once, not when the tween finishes. StartMonsterTurnEvent checks whether
		// the warning is still active and waits longer if it is.
		End ();
	}
	public override BumboEvent NextEvent () {
		return new StartMonsterTurnEvent ();
	}
}
