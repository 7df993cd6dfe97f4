/*
 * Animates intro scenery. Each floatingStuff object circles its starting position in the XZ plane
 * with radius 0.2 and sways its Y rotation by 10 degrees. Start records the start poses plus a
 * speed ratio and a phase offset for each object. groundStuff gets the same setup, but Update only
 * moves floatingStuff. It runs on realtimeSinceStartup, so time scale does not slow it.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChapterIntroView : BumboElement {

	public GameObject[] floatingStuff;
	List<Vector3> floatingStuffPositions;
	List<Vector3> floatingStuffRotations;
	List<float> floatingTimeRatio;
	List<float> floatingTimeOffset;

	public GameObject[] groundStuff;
	List<Vector3> groundStuffPositions;
	List<Vector3> groundStuffRotations;
	List<float> groundTimeRatio;
	List<float> groundTimeOffset;

	public GameObject eyes;

	void Start() {
		floatingStuffPositions = new List<Vector3>();
		floatingStuffRotations = new List<Vector3>();
		floatingTimeRatio = new List<float>();
		floatingTimeOffset = new List<float>();

		for (int i = 0; i < floatingStuff.Length; i++) {
			floatingStuffPositions.Add(floatingStuff[i].transform.position);
			floatingStuffRotations.Add(floatingStuff[i].transform.localRotation.eulerAngles);

			// Even indices get -1, so neighbours circle in opposite directions: i=0 gives ratio
			// -1, i=1 gives 1.05 and i=2 gives -1.1.
			float multiplyer = 1;
			if (i % 2 == 0) {
				multiplyer = -1;
			}

			floatingTimeRatio.Add((1+(i*0.05f)) * multiplyer);
			// A phase shift of 1.93 radians per index staggers the objects around their circles.
			floatingTimeOffset.Add(1.93f * i);
		}

		groundStuffPositions = new List<Vector3>();
		groundStuffRotations = new List<Vector3>();
		groundTimeRatio = new List<float>();
		groundTimeOffset = new List<float>();

		for (int i = 0; i < groundStuff.Length; i++) {
			groundStuffPositions.Add(groundStuff[i].transform.position);
			groundStuffRotations.Add(groundStuff[i].transform.localRotation.eulerAngles);

			float multiplyer = 1;
			if (i % 2 == 0) {
				multiplyer = -1;
			}

			groundTimeRatio.Add((1+(i*0.075f)) * multiplyer);
			groundTimeOffset.Add(2.075f * i);
		}
	}

	void Update() {
		for (int i = 0; i < floatingStuff.Length; i++) {

			// Relies on Start having filled the lists. World positions are stored in Start and
			// written back here.
			float current = Time.realtimeSinceStartup * floatingTimeRatio[i] + floatingTimeOffset[i];
			Vector3 pos = floatingStuffPositions[i];
			// cos(current + π/2) equals -sin(current), so x and z trace a circle of radius 0.2
			// around the stored position.
			floatingStuff[i].transform.position = new Vector3(
				(Mathf.Cos(current + Mathf.PI/2) * 0.2f) + pos.x,
				pos.y,
				(Mathf.Cos(current) * 0.2f) + pos.z);

			Vector3 rot = floatingStuffRotations[i];
			floatingStuff[i].transform.localRotation = Quaternion.Euler(
				rot.x,
				(Mathf.Cos(current * 2.5f ) * 10f) + rot.y,
				rot.z
			);
		}
	}
}
