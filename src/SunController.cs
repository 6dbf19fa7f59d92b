using UnityEngine;

public class SunController : MonoBehaviour {
	public float RotateTime=0;
	
	// Update is called once per frame
	void Update () {
		gameObject.transform.Rotate (Vector3.back, 20 * Time.deltaTime);

		// This sets the object's up axis to the camera's each frame.
		transform.up=Camera.main.transform.up;
	}
}
