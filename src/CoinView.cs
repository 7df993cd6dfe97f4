/*
 * Animates a spawned coin. Init picks a random spin, landing offset and model, then Update moves
 * it each frame along an eased path while a per-frame gravity step makes it bounce on the
 * COINHEIGHT floor. Once it settles, it slides 4 units down Z and destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

#pragma warning disable 0219  // variable assigned but not used.
#pragma warning disable 0414  // private field assigned but not used.
#pragma warning disable 0618

public class CoinView : MonoBehaviour {

    const float COINHEIGHT = 0.182f;

    public Vector3 initialPosition;
    public Vector2 destinationSpread;
    public float yVelocity = 0f;
    public float gravity = 20f;
    public float travelTime = 0.5f;
    public GameObject[] models;

    float spinSpeed;

    float timeSinceSpawn = 0f;

    Vector3 destination;

    bool bouncing = false;

    public GameObject activeCoinModel;

    public void Init() {
        spinSpeed = Random.Range(1.25f, 2.5f);
        // A coin flip reverses the spin direction.
        if(Random.Range(0f, 1f) > 0.5f) {
            spinSpeed *= -1f;
        }
        transform.position = initialPosition;
        //Random destination spread
        destination = new Vector3(Random.Range(-destinationSpread.x, destinationSpread.x), COINHEIGHT, Random.Range(-destinationSpread.y, destinationSpread.y));
        transform.rotation = Quaternion.Euler(0f, Random.Range(0, 360), 0f);
        timeSinceSpawn = 0f;
        bouncing = true;
        InitModel();
    }
	// Update is called once per frame
	void Update () {
        if(bouncing) {
            timeSinceSpawn += Time.deltaTime;
            if(timeSinceSpawn > travelTime) {
                timeSinceSpawn = travelTime;
            }
            // The ease-out fraction is 1-(1-t/travelTime)^2, so halfway through travel the coin
            // has covered 0.75 of the offset.
            float timeInfo = 1f - (timeSinceSpawn / travelTime);
            timeInfo = timeInfo * timeInfo;
            timeInfo = 1 - timeInfo;

            Vector3 moveTarget = initialPosition + (destination * timeInfo);

            transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles + new Vector3(0f, 360 * spinSpeed * Time.deltaTime, 0f));
            // yVelocity is added to the height each frame without deltaTime, so it acts as a
            // per-frame displacement.
            yVelocity -= gravity * Time.deltaTime;

            transform.position = new Vector3(moveTarget.x, transform.position.y + yVelocity, moveTarget.z);
            if (transform.position.y < COINHEIGHT) {
                // The coin settles once its bounce is smaller than one frame of gravity or travel
                // time has run out. Otherwise it reflects.
                if(Mathf.Abs(yVelocity) < gravity * Time.deltaTime || timeSinceSpawn >= travelTime) {
                    yVelocity = 0;
                    transform.position = new Vector3(transform.position.x, COINHEIGHT, transform.position.z);
                    bouncing = false;

                    Sequence sequence = DOTween.Sequence();
                    sequence.Append(transform.DOMoveZ(transform.position.z - 4f, 0.5f, false).SetEase(Ease.InQuad)).OnComplete(() => {
                        Destroy(gameObject);
                    });
                }
                else {
                    // Mirrors the dip below the floor, so y 0.1 becomes 0.264, and keeps 0.65 of
                    // the speed in the upward direction.
                    transform.position = new Vector3(transform.position.x, -(transform.position.y - COINHEIGHT) + COINHEIGHT, transform.position.z);
                    yVelocity *= -0.65f;
                }
            }
        }
	}

    public void InitModel() {
        // The integer Random.Range excludes the max, so each model is equally likely and only that
        // model stays active.
        int randomCoinIndex = Random.Range(0, models.Length);
        for(int i = 0; i < models.Length; i++) {
            models[i].SetActive(i == randomCoinIndex);
            if(i == randomCoinIndex) {
                activeCoinModel = models[i];
            }
        }
    }
}
