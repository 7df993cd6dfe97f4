/*
 * Throws its object in an arc at a target with DOTween, then sends it upward spinning, shakes the
 * camera, sets the global status to "attack" and destroys the object. Start must have found
 * "Global" and "Main Camera" before the path ends.
 */
using UnityEngine;
using DG.Tweening;

public class ThrowSpellController : MonoBehaviour {

	private float attackDamage;
	private Vector3 startPosition;
	private Vector3 midPosition;
	private Vector3 lastPosition;

	private GodController g;
	private GameObject mainCamera;
	private GameObject targetEnemy;
	private float knockBack;
	// Use this for initialization
	void Start () {
		g = GameObject.Find("Global").GetComponent<GodController>();
		mainCamera = GameObject.Find("Main Camera").gameObject;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void tossTo(GameObject target,float damage, float _knockBack){
		attackDamage = damage;
		targetEnemy = target;
		knockBack = _knockBack;

		startPosition = this.transform.position;
		lastPosition = target.transform.position + new Vector3(0,0,0.5f);
		// The arc peaks at height 1.5 over the xz midpoint: from (0,0,0) to a target at (4,0,2),
		// the path runs (0,0,0), (2,1.5,1.25), (4,0,2.5).
		midPosition = new Vector3((startPosition.x + lastPosition.x)/2, 1.5f, (startPosition.z + lastPosition.z)/2);

		Vector3[] arrayMove = new Vector3[]
		{
			startPosition,
			midPosition,
			lastPosition
		};

		transform.DOPath(arrayMove, 1.25f, PathType.Linear, PathMode.Full3D, 10).SetEase(Ease.InCubic).OnComplete(flyAway);
	}

	void flyAway(){
		// Destruction is chained to the 1.25 s rise, not to the spin, which loops endlessly.
		transform.DOMove(new Vector3(midPosition.x, 3f, midPosition.z), 1.25f).SetEase(Ease.OutCubic).OnComplete (destroyMe);
		transform.DORotate( new Vector3(transform.rotation.x, transform.rotation.y, -2160f) , 1f, RotateMode.Fast)
			.SetEase(Ease.Linear).SetLoops(-1);
		mainCamera.transform.DOShakePosition(0.25f, 0.1f, 10, 90);
		g.status = "attack";
	}

	void destroyMe(){
		Destroy(this.gameObject);
	}
}
