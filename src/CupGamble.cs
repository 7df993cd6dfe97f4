/*
 * Handles the cup game's physical side: paying to start, swapping the three cups, resetting them,
 * and spawning coin, heart and trinket props. A valid click pays 5 coins, disables the collider
 * and starts the cup game event; ReadyGame reverses that. Each Shuffle snaps the cups back to
 * their recorded slots, tweens two swaps, and on completion reorders the cups array so index i
 * again names the cup standing in slot i.
 */
using UnityEngine;
using DG.Tweening;

public class CupGamble : GamblingElement {
	public GameObject[] cups;
	/// <summary>
	/// World positions of the three slots; both the Shuffle paths and ResetCups rely on them.
	/// </summary>
	private Vector3[] cupPositions;
	public RegisterView registerView;
	private float shuffleTime, shuffleStartingTime = 0.5f, shuffleRatio = 0.8f;
	public bool readyToPlay;
    private Sequence shuffle;
	private void Start () {
		readyToPlay = true;
		// Needs at least three cups. The positions are copied, so later cup movement leaves the
		// slots unchanged.
		cupPositions = new Vector3[] {
			new Vector3 (cups[0].transform.position.x, cups[0].transform.position.y, cups[0].transform.position.z),
			new Vector3 (cups[1].transform.position.x, cups[1].transform.position.y, cups[1].transform.position.z),
			new Vector3 (cups[2].transform.position.x, cups[2].transform.position.y, cups[2].transform.position.z),
		};
	}
	
	private void Update () {
		
	}

	private void OnMouseDown () {
        // Needs the camera at index 0, no game already running, and 5 affordable coins; otherwise
        // the click does nothing.
        if (model.cameraAt == 0 && readyToPlay) {
            if (model.characterSheet.CanAfford(5)) {
                controller.ModifyCoins(-5);
                readyToPlay = false;

                float _payWait = registerView.Pay(5);
                gameObject.GetComponent<BoxCollider>().enabled = false;
                app.controller.eventsController.SetEvent(new CupGameEvent());
            }
        }
    }

	public void Shuffle (float _speed) {
		ResetCups();
		// Each of the two swaps gets half the time, so Shuffle(0.45) takes 0.45 s in all.
		_speed /= 2f;
		// Each path passes through the midpoint of two slots, pushed forward or back by a quarter
		// of the cup's forward vector, so the two swapping cups pass on opposite sides rather than
		// through each other.
		Vector3[] cup1Path = {
			cupPositions[0],
			((cupPositions[0] + cupPositions[1]) / 2f) + cups[0].transform.forward / 4f,
			cupPositions[1]
		};
		Vector3[] cup2Path = {
			cupPositions[1],
			((cupPositions[0] + cupPositions[1]) / 2f) - cups[1].transform.forward / 4f,
			cupPositions[0]
		};
		Vector3[] cup3Path = {
			cupPositions[1],
			((cupPositions[1] + cupPositions[2]) / 2f) + cups[1].transform.forward / 4f,
			cupPositions[2]
		};
		Vector3[] cup4Path = {
			cupPositions[2],
			((cupPositions[1] + cupPositions[2]) / 2f) - cups[2].transform.forward / 4f,
			cupPositions[1]
		};

        // First cups 0 and 1 swap; then cups[0], now in slot 1, swaps with cups[2]. Slot 0's cup
        // ends in slot 2, slot 1's in slot 0 and slot 2's in slot 1, which is the order OrderCups
        // stores.
        shuffle = DOTween.Sequence();
        shuffle
        .Append(cups[0].transform.DOPath (cup1Path, _speed, PathType.Linear, PathMode.Full3D, 10))
        .Join(cups[1].transform.DOPath (cup2Path, _speed, PathType.Linear, PathMode.Full3D, 10))
        .Append(cups[0].transform.DOPath (cup3Path, _speed, PathType.Linear, PathMode.Full3D, 10))
        .Join(cups[2].transform.DOPath (cup4Path, _speed, PathType.Linear, PathMode.Full3D, 10))
        .OnComplete(()=>{OrderCups(new GameObject[]{cups[1], cups[2], cups[0]});});
	}
	private void OrderCups (GameObject[] _new_order) {
		cups = _new_order;
	}

	public void ResetCups () {
        // complete=true runs an unfinished shuffle to its end, so its OrderCups callback fires
        // before positions and cupIndex values are snapped to the new array order.
        shuffle.Kill(true);
        cups[0].transform.position = cupPositions[0];
		cups[1].transform.position = cupPositions[1];
		cups[2].transform.position = cupPositions[2];
		cups[0].GetComponent<SkullCup>().cupIndex = 0;
		cups[1].GetComponent<SkullCup>().cupIndex = 1;
		cups[2].GetComponent<SkullCup>().cupIndex = 2;
	}
	public void MakeSkullsClickable () {
		for (short i = 0; i < cups.Length; i++) {
			// SendMessage calls the named method on any component of the cup object.
			cups[i].SendMessage("MakeClickable");
		}
	}
	public void MakeSkullsUnclickable () {
		for (short i = 0; i < cups.Length; i++) {
			cups[i].SendMessage("MakeUnclickable");
		}
	}
	private void ReduceTime () {
		shuffleTime = shuffleTime * shuffleRatio;
	}
	public void ReadyGame () {
		readyToPlay = true;
		gameObject.GetComponent<BoxCollider>().enabled = true;
		MakeSkullsUnclickable();
        app.controller.eventsController.EndEvent();
    }
	public void PutDownCups () {
		for (short i = 0; i < cups.Length; i ++) {
			cups[i].SendMessage("PutDownCup");
		}
	}
	public void SpawnCoins (int _count) {
		Sequence coinGroupMaker = DOTween.Sequence();
		for (int i = 0; i < _count; i ++) {
			// Coins are spaced 0.125 s apart plus up to 0.1 s of jitter; the third, for example,
			// drops at 0.25 to 0.35 s.
			coinGroupMaker.InsertCallback(0.125f * i + Random.Range(0f, 0.1f), () => {
                SpawnCoin();
            });
		}
	}
	private void SpawnCoin () {
		CoinView coin = Instantiate(view.coinView.gameObject).GetComponent<CoinView>();
		coin.gameObject.SetActive(true);
		coin.gameObject.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
		coin.InitModel();
        // Placed in the gambling camera view's local space so the coin appears in front of it;
        // DOMoveY then drops it to world height 0.35 in 0.25 s before it is destroyed.
        coin.transform.parent = view.gamblingCameraView.transform;
		coin.transform.localPosition = new Vector3(Random.Range(-0.5f, 0.5f), 1f, 0.75f - Random.Range(0f, 0.15f));
		coin.transform.localRotation = Quaternion.Euler(Vector3.zero);
		coin.activeCoinModel.transform.localRotation = Quaternion.Euler(Random.Range(-45f, 45f), 90f, -90f);
        Sequence appear = DOTween.Sequence();
        appear
            .Append(coin.transform.DOMoveY(0.35f, 0.25f).SetEase(Ease.InQuad))
            .AppendCallback(() => {
                Destroy(coin.gameObject);
            });
	}
	public void SpawnHearts (int _count) {
		Sequence coinGroupMaker = DOTween.Sequence();
		for (int i = 0; i < _count; i ++) {
			coinGroupMaker.InsertCallback(0.125f * i + Random.Range(0f, 0.1f), () => {
				SpawnHeart();
			});
		}
	}
	private void SpawnHeart () {
		GameObject heart = Instantiate(Resources.Load("Pickups/Pickup Soul Heart") as GameObject);
		heart.gameObject.SetActive(true);
		heart.gameObject.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
		heart.transform.parent = view.gamblingCameraView.transform;
		heart.transform.localPosition = new Vector3(Random.Range(-0.5f, 0.5f), 1f, 0.75f - Random.Range(0f, 0.15f));
		heart.transform.localRotation = Quaternion.Euler(Vector3.zero);
                Sequence appear = DOTween.Sequence();
        appear
            .Append(heart.transform.DOMoveY(0.35f, 0.25f).SetEase(Ease.InQuad))
            .AppendCallback(() => {
                Destroy(heart.gameObject);
            });
	}

	public GameObject SetTrinket (TrinketName _trinket_name, int _cup_index) {
		GameObject trinketObject = Instantiate(Resources.Load("Pickups/Trinket Pickup") as GameObject);
		// The trinket takes the cup's position and yaw, gets price 0, and has its collider
		// disabled so it cannot be clicked.
		trinketObject.transform.localPosition = cups[_cup_index].transform.position;
		trinketObject.transform.localRotation = Quaternion.Euler(0.016f, cups[_cup_index].transform.rotation.eulerAngles.y, -0.96f);
		trinketObject.GetComponent<TrinketPickupView>().SetTrinket(_trinket_name, 0);
		// RequireReceiver makes Unity log an error if no component handles SetPrice.
		trinketObject.SendMessage("SetPrice", 0, SendMessageOptions.RequireReceiver);
		trinketObject.SetActive(true);
		trinketObject.GetComponent<BoxCollider>().enabled = false;

		return trinketObject;
	}
}
