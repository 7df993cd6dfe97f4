/*
 * Plays the register's payment effect: coins drop onto it one after another, the register squashes
 * as each one lands, and then the coin is destroyed.
 */
using UnityEngine;
using DG.Tweening;

public class RegisterView : GamblingElement {
	public CoinView coinView;

	public float Pay (int _coins) {
		Sequence coinGroupMaker = DOTween.Sequence();
		float waitTime = 0f;
		for (int i = 0; i < _coins; i ++) {
			waitTime = 0.125f * i + Random.Range(0f, 0.1f);
			coinGroupMaker.InsertCallback(waitTime, () => {
				SpawnCoin();
			});
		}
		// Returns the delay of the last scheduled coin, for example 0.5 to 0.6 s for 5 coins, or 0
		// when no coins are paid.
		return waitTime;
	}

	public void SpawnCoin () {
		// The coin starts at height 2.75 above the register, turned to its yaw, and falls to 0.38
		// in 0.25 s. The register then squashes for 0.0625 s and recovers in 0.03125 s.
		CoinView coin = Instantiate(coinView.gameObject, new Vector3(transform.position.x, 2.75f, transform.position.z), Quaternion.Euler(0.016f, transform.rotation.eulerAngles.y, -0.96f)).GetComponent<CoinView>();
		coin.gameObject.SetActive(true);
		coin.InitModel();
		coin.activeCoinModel.transform.localRotation = Quaternion.Euler(Random.Range(-45f, 45f), 90f, -90f);
        Sequence appearAndDisappear = DOTween.Sequence();
        appearAndDisappear
            .Append(coin.transform.DOMoveY(0.38f, 0.25f).SetEase(Ease.InQuad))
            .Append(gameObject.transform.DOScale(new Vector3(1.25f, 0.8f, 1.25f), 2f * 250/1000f/8f).SetEase(Ease.InOutQuad))
            .Append(gameObject.transform.DOScale(Vector3.one, 2f * 250/1000f/16f).SetEase(Ease.InOutQuad))
            .AppendCallback(() => {
                Destroy(coin.gameObject);
            });
	}
}
