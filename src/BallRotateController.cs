using UnityEngine;

public class BallRotateController : MonoBehaviour {
    // Update is called once per frame
    void Update() {
        // Spins 5 degrees each frame, so the speed depends on frame rate.
        gameObject.GetComponent<Rigidbody2D>().transform.Rotate(Vector3.back, 5);
    }
}
