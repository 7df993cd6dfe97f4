/*
 * Pays out a cup-game win. It spawns a soul-heart pickup at the selected cup, credits one soul
 * heart to the character sheet at once and refreshes the hearts display, then plays a timed
 * reveal. The scaleSequence grows the pickup, shows the win notification, shrinks it, puts the
 * cups down and destroys it. Its closing callbacks return the clerk to idle, show the arrows and
 * ready the next round, and NextEvent hands over to GamblingEvent.
 */
using UnityEngine;
using DG.Tweening;

public class CupGameResultEvent : BumboEvent {

	public CupGameResultEvent() : base(){
	}
	
	public override void Execute(){
		Sequence scaleSequence = DOTween.Sequence();
		GameObject reward = null;
		bool barrister_room = false;
		
			app.view.gamblingView.cupClerkView.AnimateHappy();
			
			string notification = string.Empty;

			int type = 0;

			switch(type) {
			case 0:
			{
				// The pickup takes the chosen cup's position and yaw. selectedCup indexes cups
				// directly, so it must be a valid index there.
				reward = (GameObject)Object.Instantiate(Resources.Load("Pickups/Soul Heart Pickup"), app.controller.gamblingController.cupGamble.cups[app.model.gamblingModel.selectedCup].transform.position, Quaternion.Euler(0.016f, app.controller.gamblingController.cupGamble.cups[app.model.gamblingModel.selectedCup].transform.rotation.eulerAngles.y, -0.96f));
				reward.transform.localPosition = app.controller.gamblingController.cupGamble.cups[app.model.gamblingModel.selectedCup].transform.position;
				reward.transform.GetChild(0).localScale = new Vector3(0.75f, 1f, 0.75f);
				((HeartPickupView)reward.GetComponent(typeof(HeartPickupView))).Init(0);
				((BoxCollider)reward.GetComponent(typeof(BoxCollider))).enabled = false;
				reward.gameObject.transform.localScale = new Vector3(0.5f, 0.5f, 1);
				// The final starting scale is flat (y = 0), so the pickup is unseen until
				// scaleSequence grows it to Vector3.one. The shrink step later returns it to this
				// same flat scale.
				reward.transform.localScale = new Vector3(1.25f, 0.0f, 1.25f);
				notification = "You Won A Soul Heart!";
				
				// This sequence runs alongside scaleSequence. The 10 hearts spawn at 1.25 s, after
				// the pickup finishes growing at 0.5 s and before the notification at 1.5 s.
				Sequence spawnSoulSequence = DOTween.Sequence();
				spawnSoulSequence.AppendInterval(1.25f).AppendCallback(delegate() {
					app.controller.gamblingController.cupGamble.SpawnHearts(10);
				});
				
				// The model and the hearts display change now, ahead of the reveal animation.
				app.model.characterSheet.addSoulHearts(1);
				
				app.controller.gamblingController.healthController.UpdateHearts();
				break;
			}
			case 1:
			{
				CoinView coin = Object.Instantiate(app.view.gamblingView.coinView.gameObject, app.controller.gamblingController.cupGamble.cups[app.model.gamblingModel.selectedCup].transform.position, Quaternion.Euler(0.016f, app.controller.gamblingController.cupGamble.cups[app.model.gamblingModel.selectedCup].transform.rotation.eulerAngles.y, -0.96f)).GetComponent<CoinView>();
				coin.gameObject.SetActive(true);
				coin.InitModel();
				coin.transform.localPosition = app.controller.gamblingController.cupGamble.cups[app.model.gamblingModel.selectedCup].transform.position;
				coin.activeCoinModel.transform.localRotation = Quaternion.Euler(90f, 90f, -90f);
				coin.transform.localScale = new Vector3(1.25f, 0.0f, 1.25f);
				reward = coin.gameObject;
				int coin_result = (Random.Range(0f, 1f) < 0.5) ? 4 : 6;
				notification = "You Won " + coin_result + " Coins!";
				
				app.controller.gamblingController.ModifyCoins(coin_result);
				
				Sequence spawnCoinSequence = DOTween.Sequence();
				spawnCoinSequence.AppendInterval(1.25f).AppendCallback(delegate() {
					app.controller.gamblingController.cupGamble.SpawnCoins(coin_result);
				});
				break;
			}
			}
			
			// Timeline: a 0.25 s wait, a 0.25 s grow and a 1 s hold put the notification at 1.5 s.
			// A 2 s hold and a 0.15 s shrink follow, so PutDownCups and Destroy run at 3.65 s.
			// After a 0.35 s pause, the callbacks appended below start at 4.0 s.
			scaleSequence.AppendInterval(0.25f).Append(reward.transform.DOScale(Vector3.one, .25f).SetEase(Ease.InOutQuad)).AppendInterval(1f);
			scaleSequence.AppendCallback(delegate() {
				app.view.gamblingView.gamblingBangView.Appear(notification);
			}).AppendInterval(2f).Append(reward.transform.DOScale(new Vector3(1.25f, 0.0f, 1.25f), .15f).SetEase(Ease.InOutQuad)).AppendCallback(delegate() {
				app.controller.gamblingController.cupGamble.PutDownCups();
			}).AppendCallback(delegate() {
				Object.Destroy(reward);
			}).AppendInterval(0.35f);
		
		if (barrister_room)
			scaleSequence.AppendCallback(delegate(){ app.controller.eventsController.SetEvent(new TrinketReplaceEvent()); });
		else
		{
			// Prices update as soon as Execute runs, not at the end of the sequence like the calls
			// that follow.
			app.controller.gamblingController.shop.UpdatePrices();
			scaleSequence.AppendCallback(delegate() {
				app.view.gamblingView.cupClerkView.AnimateIdle();
			}).AppendCallback(delegate() {
				app.view.gamblingView.gamblingCameraView.ShowArrows();
			}).AppendCallback(delegate(){
				app.controller.gamblingController.cupGamble.ReadyGame();
			});
		}
	}
	
	public override BumboEvent NextEvent(){
		return new GamblingEvent();
	}
}
