/*
 * Shakes this object around its local origin while amount is non-zero, and snaps it back to the
 * origin when amount reaches zero. Position takes a random step each frame and is kept inside a
 * sphere of radius positionSize. Rotation follows three sine waves whose phases start at random
 * values, and the rotation is scaled by amount. SetSteady tweens amount to 0 or 1 so the sway
 * fades out or in.
 */
using UnityEngine;
using DG.Tweening;

public class CameraUnsteady : MonoBehaviour {

	public float amount;

	private bool unsteady;

	public float positionSize;
	public float positionSpeed;

	public Vector3 rotationSize = Vector3.zero;
	public float rotationSpeed;
	public float rotationVariance;

	float rotation;
	Vector3 rotPI;

	Sequence gettingSteady;

	void Start() {
		rotation = Mathf.PI*2f;
		// Random starting phases keep the three axes from swaying in step.
		rotPI = new Vector3(Random.Range(0f, Mathf.PI*2f), Random.Range(0f, Mathf.PI*2f), Random.Range(0f, Mathf.PI*2f));
		// unsteady records that the transform has been moved, so the reset in Update runs once
		// when amount drops to zero and not on every later frame.
		unsteady = amount != 0;

	}

	void Update() {
		if (amount == 0 && unsteady) {
			unsteady = false;

			transform.localPosition = Vector3.zero;
			transform.localRotation = Quaternion.Euler(Vector3.zero);
			return;
		}
		if (amount == 0) {
			return;
		}

		//position

		Vector3 pos = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f));

		// The step points in a random direction, and its length is between zero and positionSpeed
		// * deltaTime.
		pos = Vector3.Normalize(pos) * Random.Range(0f, positionSpeed * Time.deltaTime);


		Vector3 newPos = transform.localPosition + pos;

		// A step that leaves the sphere is pulled back onto its surface. For example, with
		// positionSize 0.1, newPos (0.2, 0, 0) becomes (0.1, 0, 0).
		if (Vector3.Distance(Vector3.zero, newPos) > positionSize) {
			newPos = Vector3.Normalize(newPos) * positionSize;
		}

		transform.localPosition = newPos;

		//PI values

		rotPI += new Vector3(rotationSpeed * Time.deltaTime * (1 - Random.Range(0f, rotationVariance)), 
							 rotationSpeed * Time.deltaTime * (1 - Random.Range(0f, rotationVariance)) * 0.7f, 
							 rotationSpeed * Time.deltaTime * (1 - Random.Range(0f, rotationVariance))) * 1.3f;

		//proper rotation
		Vector3 rot = new Vector3(Mathf.Sin(rotPI.x)*rotationSize.x, Mathf.Sin(rotPI.y)*rotationSize.y, Mathf.Sin(rotPI.z)*rotationSize.z);

		// Only the rotation is scaled by amount; the position step above ignores it.
		transform.localRotation = Quaternion.Euler(rot * amount);

		if (amount != 0) {
			unsteady = true;
		}
	}

	public void SetSteady(bool _steady, float _duration) {
		// Kill(true) completes the running tween first, so amount lands on its old target before
		// the new tween starts from there.
		gettingSteady.Kill(true);
		gettingSteady = DOTween.Sequence();

		float target = 1;
		if (_steady) {
			target = 0;
		}

		gettingSteady.Append(DOTween.To(()=>amount, x=>amount=x, target, _duration).SetEase(Ease.InOutQuad));
	}
}
