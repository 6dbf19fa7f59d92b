/*
 * Acts as a key that opens a locked wall: when an object named Ball touches it, by trigger or by
 * collision, it deactivates the wall and then itself.
 */
using UnityEngine;

public class KeyController : MonoBehaviour {
	GameObject LockedWall;
	GameObject GameController;
	// Use this for initialization
	void Start () {
		GameController = GameObject.Find ("GameController");

		GameObject []Locks= GameObject.FindGameObjectsWithTag("Lock");
		// The wall is taken to be the parent of the first Lock-tagged object found, so the scene
		// needs at least one.
		LockedWall = Locks[0].transform.parent.gameObject;
		Debug.Log(LockedWall.name);

	}

	void OnTriggerEnter2D(Collider2D col)
	{
		
		if (col.gameObject.name == "Ball") {
			LockedWall.SetActive (false);
			gameObject.SetActive(false);
		}

	}

	void OnCollisionEnter2D(Collision2D col)
	{
		if (col.gameObject.name == "Ball") {
			LockedWall.SetActive (false);
			gameObject.SetActive(false);
		}
	}
}
