/*
 * Spins the object at a constant rate: one full turn per RotationPeriod seconds, counter-clockwise
 * when isRotateCCW is set.
 */
using UnityEngine;

public class RotatorController : MonoBehaviour {
	// Use this for initialization

	public float RotationPeriod;
	float RotationStartTime;
	public bool isRotateCCW=false;
	void Start () {
		RotationStartTime = Time.time;
	}

	// Update is called once per frame
	void Update () {
		if ((Time.time - RotationStartTime) > RotationPeriod) {
			RotationStartTime = Time.time;
		}

		// With RotationPeriod 4, the speed is 90 degrees per second, or 1.8 degrees in a
		// 0.02-second frame.
		float RotationAmount = (360 / RotationPeriod) * Time.deltaTime;
		GetComponent<Rigidbody2D> ().transform.Rotate (isRotateCCW ? Vector3.forward : Vector3.back, RotationAmount);

	}
}
