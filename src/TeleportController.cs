/*
 * Pairs this teleport with the first other Teleport-tagged object and moves the Ball there on
 * contact. It spins the same way as the rotating obstacles.
 */
using UnityEngine;

public class TeleportController : MonoBehaviour {

	public float RotationPeriod;
	float RotationStartTime;
	public bool isRotateCCW=false;
	GameObject GameController;
	GameObject OtherTeleport;
	public float TeleportWaitTime;
	float TeleportWaittimeFinish;

	// Use this for initialization
	void Start () {
		GameController = GameObject.Find ("GameController");
		// Pairing assumes there are two teleports; with more, this one links to whichever other
		// object comes first in the search.
		GameObject[] Teleports = GameObject.FindGameObjectsWithTag ("Teleport");
		for (int i = 0; i < Teleports.Length; i++) {
			if (Teleports [i] != gameObject) {
				OtherTeleport = Teleports [i];
				break;
			}
		}
		RotationStartTime = Time.time;
	}

	// Update is called once per frame
	void Update () {
		if ((Time.time - RotationStartTime) > RotationPeriod) {
			RotationStartTime = Time.time;
		}

		float RotationAmount = (360 / RotationPeriod) * Time.deltaTime;
		GetComponent<Rigidbody2D> ().transform.Rotate (isRotateCCW ? Vector3.forward : Vector3.back, RotationAmount);
	}
	#region Collision

	void OnTriggerEnter2D(Collider2D col)
	{
		// This cooldown stops the ball from being sent straight back when it arrives inside the
		// partner's trigger.
		if (Time.time < TeleportWaittimeFinish) {
			return;
		}
		if (col.gameObject.name == "Ball") {
			TeleportWaittimeFinish = Time.time + TeleportWaitTime;
			// Both ends get the same cooldown, so neither one fires again until TeleportWaitTime
			// has passed.
			OtherTeleport.GetComponent<TeleportController> ().TeleportWaittimeFinish = Time.time + TeleportWaitTime;
			col.gameObject.transform.position = OtherTeleport.transform.position;
		}
	}
	void OnTriggerExit2D(Collider2D col)
	{

	}

	#endregion
}
