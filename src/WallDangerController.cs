using UnityEngine;

/// <summary>
/// 危ない壁（動く壁）のコントローラー。
/// </summary>
public class WallDangerController : MonoBehaviour
{
    /// <summary>
    /// ゲームのコントローラー。
    /// </summary>
    public GameObject GameController;

    /// <summary>
    /// 始まりの位置。
    /// </summary>
    public Vector3 StartPosition;

    /// <summary>
    /// 終わりの位置。
    /// </summary>
    public Vector3 FinishPosition;

    /// <summary>
    /// 移動にかかる秒数。
    /// </summary>
    public float PeriodTime;

    /// <summary>
    /// ループするかどうか。
    /// </summary>
    public bool IsLoop;

    /// <summary>
    /// 開始時間。
    /// </summary>
    private float StartTime;

    /// <summary>
    /// 終了時間。
    /// </summary>
    private float FinishTime;

    /// <summary>
    /// 初期化時に1回だけ動く関数。
    /// </summary>
    void Start()
    {
        // Overrides the Inspector value with the scene object named "GameController".
        GameController = GameObject.Find("GameController");
        InitializeMove();
    }

    /// <summary>
    /// 毎フレーム動く関数。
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
    /// 物と接触した瞬間に動く関数。
    /// </summary>
    /// <param name="col">接触した物。</param>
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
    /// 移動の初期化。
    /// </summary>
    private void InitializeMove()
    {
        StartTime = Time.time;
        FinishTime = StartTime + PeriodTime;
        transform.position = StartPosition;
    }
}
