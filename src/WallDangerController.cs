using UnityEngine;

/// <summary>
/// Controller of the danger wall, a wall that moves.
/// </summary>
public class WallDangerController : MonoBehaviour
{
    /// <summary>
    /// The game's controller.
    /// </summary>
    public GameObject GameController;

    /// <summary>
    /// Where the move starts.
    /// </summary>
    public Vector3 StartPosition;

    /// <summary>
    /// Where the move ends.
    /// </summary>
    public Vector3 FinishPosition;

    /// <summary>
    /// Seconds the move takes.
    /// </summary>
    public float PeriodTime;

    /// <summary>
    /// Whether the wall goes back and forth.
    /// </summary>
    public bool IsLoop;

    /// <summary>
    /// When the move started.
    /// </summary>
    private float StartTime;

    /// <summary>
    /// When the move ends.
    /// </summary>
    private float FinishTime;

    /// <summary>
    /// Runs once, before the first Update.
    /// </summary>
    void Start()
    {
        // Overrides the Inspector value with the scene object named "GameController".
        GameController = GameObject.Find("GameController");
        InitializeMove();
    }

    /// <summary>
    /// Runs every frame.
    /// </summary>
    void Update()
    {
        var savedRotation = transform.rotation;
        transform.up = Camera.main.transform.up;
        // Lerp clamps t at 0 once FinishTime passes, so the wall lands exactly on FinishPosition.
        if (transform.position == FinishPosition)
        {
            // Without IsLoop the wall jumps back to StartPosition and repeats the run.
            if (IsLoop)
            {
                var positionTemp = StartPosition;
                StartPosition = FinishPosition;
                FinishPosition = positionTemp;
            }
            InitializeMove();
        }
        float remainingTime = FinishTime - Time.time;
        // t falls from 1 to 0, so PeriodTime must be positive. With PeriodTime 2 and 0.5 s
        // elapsed, t is 0.75, a quarter of the way along.
        Vector3 _position = Vector3.Lerp(FinishPosition, StartPosition, remainingTime / PeriodTime);
        transform.position = _position;
        transform.rotation = savedRotation;
    }

    /// <summary>
    /// Runs when something touches the wall.
    /// </summary>
    /// <param name="col">What touched it.</param>
    void OnTriggerEnter2D(Collider2D col)
    {
        // This is checked here and on collision, so touching the ball fails the round whether or
        // not this collider is a trigger.
        if (col.gameObject.name == "Ball")
        {
            this.GameController.GetComponent<GameController>().Fail();
        }
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.name == "Ball")
        {
            this.GameController.GetComponent<GameController>().Fail();
        }
    }

    /// <summary>
    /// Starts a move from StartPosition.
    /// </summary>
    private void InitializeMove()
    {
        StartTime = Time.time;
        FinishTime = StartTime + PeriodTime;
        transform.position = StartPosition;
    }
}
