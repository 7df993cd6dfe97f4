/*
 * Animates one heart of a health display. Awake caches child 2 as the half piece and child 3 as
 * the full piece, records their resting poses, randomizes the swing, and bounces the heart in from
 * 0.2 above. Update swings the heart around y. FixedUpdate decays the boost that addToSwing adds
 * and moves the pieces that updateHealth set falling. setSoul and setHeart swap the pieces'
 * materials.
 */
using DG.Tweening;
using UnityEngine;

public class HeartController : MonoBehaviour {

	public bool soul;
	public float speed;
	public float speedOffset;
	private float rotationOffset;
	private float offset;
	private float swingAmount;
	private Vector3 halfHeartInitialPosition;
	private Quaternion halfHeartInitialRotation;
	private bool halfHeartFalling;
	private Vector3 fullHeartInitialPosition;
	private Quaternion fullHeartInitialRotation;
	private bool fullHeartFalling;
	/// <summary>
	/// Swing phase in radians. It starts from realtimeSinceStartup, and Update wraps it into 0 to
	/// 2π.
	/// </summary>
	private float tim;
	public Vector3 initialPosition;
	/// <summary>
	/// Cap on the fall rates. With growth of 1.4 per fixed step, a rate of 0.01 reaches the cap in
	/// 17 steps, after which the piece drops 0.025 units per step.
	/// </summary>
	private float pieceMaxFall = 2.5f;
	public float halfHeartFallRate = 0.01f;
	public float fullHeartFallRate = 0.01f;
	private float fallRatio = 1.4f;

	private GameObject halfHeart;
	private GameObject fullHeart;
	public System.Collections.Generic.List<Material> materials = new System.Collections.Generic.List<Material>();
	public BlockDustView heartGainDust;
	
	void Start () {
	}

	void Awake () {
		halfHeart = transform.GetChild(2).gameObject;
		fullHeart = transform.GetChild(3).gameObject;
		speedOffset = 0f;
		rotationOffset = 0f;
		speed = Random.Range(.01f, .04f);
		offset = Random.value*5;
		swingAmount = Random.value*15;
		this.halfHeartInitialPosition = this.transform.GetChild(2).gameObject.transform.localPosition;
		this.halfHeartInitialRotation = this.transform.GetChild(2).gameObject.transform.localRotation;
		this.fullHeartInitialPosition = this.transform.GetChild(3).gameObject.transform.localPosition;
		this.fullHeartInitialRotation = this.transform.GetChild(3).gameObject.transform.localRotation;
		halfHeart.SetActive(false);
		fullHeart.SetActive(true);
		tim = Time.realtimeSinceStartup;
		initialPosition = transform.localPosition;
		transform.localPosition = initialPosition + new Vector3(0f, .2f, 0f);
		transform.DOLocalMove(initialPosition, 1).SetEase(Ease.OutBounce);
	}

	void FixedUpdate(){
		// speedOffset starts at 0 and becomes 1 on the first step, so 1 is its resting value.
		// After addToSwing sets it to 8, it loses 1% per step and is back at 1 in about 207 steps.
		if(speedOffset > 1.0f){
			speedOffset*=0.99f;
		} else if(speedOffset!=1.0f){
			speedOffset = 1.0f;
		}
		
		if(rotationOffset > 0.1f){
			rotationOffset *= 0.99f;
		} else if(rotationOffset!=0.0f){
			rotationOffset = 0.0f;
		}
		
		if(halfHeartFalling||fullHeartFalling){
			if (halfHeartFalling) {
				if(halfHeartFallRate < pieceMaxFall) {
					halfHeartFallRate *= fallRatio;
				}
				
				if(halfHeartFallRate > pieceMaxFall) {
					halfHeartFallRate = pieceMaxFall;
				}
				
				halfHeart.transform.localPosition -= new Vector3(0.0f, 0.01f * halfHeartFallRate, 0.0f);
				halfHeart.transform.Rotate(new Vector3(-2.5f, 0.0f, 0.5f) * halfHeartFallRate, Space.Self);
			}
			
			if (fullHeartFalling) {
				if(fullHeartFallRate < pieceMaxFall) {
					fullHeartFallRate *= fallRatio;
				}
				
				if(fullHeartFallRate > pieceMaxFall) {
					fullHeartFallRate = pieceMaxFall;
				}
				
				fullHeart.transform.localPosition -= new Vector3(0.0f, 0.01f * fullHeartFallRate, 0.0f);
				fullHeart.transform.Rotate(new Vector3(-2.5f, 0.0f, 0.5f) * fullHeartFallRate, Space.Self);
			}
			
			// A piece below y = -2 returns to its resting pose, stops falling and is hidden.
			if(halfHeart.transform.localPosition.y < -2){
				resetHalfHeart();
				halfHeart.SetActive(false);
			}
			
			if(fullHeart.transform.localPosition.y < -2){
				resetFullHeart();
				fullHeart.SetActive(false);
			}
		}
	}

	// Update is called once per frame
	void Update () {
		// Example: speed 0.02, a 0.016 s frame and speedOffset 1 advance the phase by 0.02032. The
		// yaw is sin(phase + offset) × (swingAmount + rotationOffset) degrees.
		tim = (tim+((Time.deltaTime+speedOffset)*speed))%(Mathf.PI*2);
		transform.localRotation = Quaternion.Euler(0, Mathf.Sin(tim+offset)*(swingAmount+rotationOffset), 0);
	}

	void resetHalfHeart(){
		halfHeartFalling = false;
		halfHeart.transform.localPosition = halfHeartInitialPosition;
		halfHeart.transform.localRotation = halfHeartInitialRotation;
	}

	void resetFullHeart(){
		fullHeartFalling = false;
		fullHeart.transform.localPosition = fullHeartInitialPosition;
		fullHeart.transform.localRotation = fullHeartInitialRotation;
	}

	/// <summary>
	/// A ratio of 1 or more shows the full piece, and exactly 0.5 shows the half piece. Any other
	/// value, such as 0.75 or 0, takes the last branch, which drops and hides whatever is visible.
	/// Dust plays when the full piece appears where it was hidden, or when the half piece appears
	/// on an empty slot.
	/// </summary>
	public void updateHealth(float heart_ratio){
		bool full_ratio = fullHeart.activeSelf;
		bool half_ratio = halfHeart.activeSelf;
		if(heart_ratio>=1f){
			resetFullHeart();
			resetHalfHeart();
			if(!full_ratio){
				heartGainDust.Play();
			}
			fullHeart.SetActive(true);
			halfHeart.SetActive(false);
		}
		else if(heart_ratio==.5f){
			if(!half_ratio&&!full_ratio){
				heartGainDust.Play();
			}
			resetHalfHeart();
			// In the half case the full piece stays visible while it falls, and FixedUpdate hides
			// it once it passes y = -2.
			if(fullHeart.activeSelf){
				fullHeartFalling = true;
			}
			halfHeart.SetActive(true);
		}
		else{
			if(halfHeart.activeSelf){
				halfHeartFalling = true;
				halfHeart.SetActive(false);
			}
			if(fullHeart.activeSelf){
				fullHeartFalling = true;
				fullHeart.SetActive(false);
			}
		}
	}

	public void addToSwing(){
		speedOffset = 8;
		// Makes the amplitude peak at exactly 30 degrees. The boost then loses 1% per fixed step
		// and snaps to 0 at 0.1.
		rotationOffset = 30 - swingAmount;
	}

	/// <summary>
	/// setSoul reads materials 4 to 7, so the list needs at least eight entries. setHeart uses
	/// entries 0 to 3.
	/// </summary>
	public void setSoul(){
		transform.GetChild(3).transform.GetChild(0).GetComponent<MeshRenderer> ().sharedMaterial = materials[5];
		transform.GetChild(3).transform.GetChild(1).GetComponent<MeshRenderer> ().sharedMaterial = materials[4];
		transform.GetChild(2).transform.GetChild(0).GetComponent<MeshRenderer> ().sharedMaterial = materials[6];
		transform.GetChild(2).transform.GetChild(1).GetComponent<MeshRenderer> ().sharedMaterial = materials[7];
	}

	public void setHeart(){
		transform.GetChild(3).transform.GetChild(0).GetComponent<MeshRenderer> ().sharedMaterial = materials[0];
		transform.GetChild(3).transform.GetChild(1).GetComponent<MeshRenderer> ().sharedMaterial = materials[1];
		transform.GetChild(2).transform.GetChild(0).GetComponent<MeshRenderer> ().sharedMaterial = materials[3];
		transform.GetChild(2).transform.GetChild(1).GetComponent<MeshRenderer> ().sharedMaterial = materials[2];
	}

}
