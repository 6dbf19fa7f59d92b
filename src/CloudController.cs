/*
 * Moves the object in a straight line from StartPosition to FinishPosition over PeriodTime seconds
 * and restarts on arrival. When IsLoop is set, it swaps the ends so the object goes back and
 * forth. Otherwise it jumps back to StartPosition.
 */
using UnityEngine;

public class CloudController : MonoBehaviour {
    public Vector3 StartPosition;
    public Vector3 FinishPosition;
    public float PeriodTime;
    public bool IsLoop;

    float StartTime;
    float FinishTime;

    // Start is called before the first frame update
    void Start() {
        InitializeMove();
    }

    // Update is called once per frame
    void Update() {
        transform.up = Camera.main.transform.up;

        // Lerp clamps t to 0..1. Once the remaining time reaches zero the position equals
        // FinishPosition, so this branch runs on the next frame.
        if (transform.position == FinishPosition) {
            if (IsLoop) {
                Vector3 Temp_Position = StartPosition;
                StartPosition = FinishPosition;
                FinishPosition = Temp_Position;
            }
            InitializeMove();
        }
        float remainingTime = FinishTime - Time.time;
        // t falls from 1 at the start to 0 at the finish. With PeriodTime 4, one second in gives t
        // 0.75, a quarter of the way.
        Vector3 position = Vector3.Lerp(FinishPosition, StartPosition, remainingTime / PeriodTime);
        transform.position = position;
    }

    void InitializeMove() {
        StartTime = Time.time;
        FinishTime = StartTime + PeriodTime;
        transform.position = StartPosition;
    }
}
