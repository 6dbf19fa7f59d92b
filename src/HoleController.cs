using System;
using UnityEngine;

/// <summary>
/// Either stays still or shuttles between StartPoint and FinishPoint, taking PeriodTime seconds per
/// leg.
/// </summary>
public class HoleController : MonoBehaviour
{
    public Sprite BlackHole;
    public Sprite FinishHole;
    public Vector3 StartPoint;
    public Vector3 FinishPoint;
    public Vector3 MidPoint;
    public float Diameter;
    public String MoveType = "fixed";
    public float PeriodTime;

    private float _StartTime;
    private float _FinishTime;
    private float _RemainTime;

    private GameObject GameController;

    // Use this for initialization
    void Start()
    {
        GameController = GameObject.Find("GameController");
        GetComponent<SpriteRenderer>().sprite = BlackHole;
        if (this.MoveType == "fixed") //If fixed need no more settings
        {
            return;
        }
        if (transform.position == StartPoint) //If moving then it need calculator
        {
            this._StartTime = Time.time;
            this._FinishTime = this._StartTime + this.PeriodTime;
            this._RemainTime = this._FinishTime - this._StartTime;
        }
        else
        {
            float dist = Vector3.Distance(new Vector3(StartPoint.x, StartPoint.y, 0), new Vector3(FinishPoint.x, FinishPoint.y, 0));
            float finishDistance = Vector3.Distance(new Vector3(transform.position.x, transform.position.y, 0), new Vector3(FinishPoint.x, FinishPoint.y, 0));
            // Placed mid-route, so it heads back toward StartPoint, with the leg backdated by the
            // share already covered from FinishPoint. E.g. PeriodTime 4, dist 10, finishDistance
            // 2.5 gives 1 s elapsed, 3 s left, first t 0.25.
            Vector3 p = StartPoint;
            StartPoint = FinishPoint;
            FinishPoint = p;
            this._StartTime = Time.time - this.PeriodTime*finishDistance/dist;
            this._FinishTime = this._StartTime + this.PeriodTime;
            this._RemainTime = this._FinishTime - this._StartTime - this.PeriodTime * finishDistance / dist;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (this.MoveType == "fixed")
        {
            return;
        }
        this._RemainTime -= Time.deltaTime;
        float legTime = this._FinishTime-this._StartTime;
        // Vector3.Lerp clamps t to 0..1, so once _RemainTime passes zero the position lands on
        // FinishPoint, give or take rounding, and t reaches 1.
        float t = (legTime - this._RemainTime) / legTime;
        Vector3 currentPosition = Vector3.Lerp(StartPoint, FinishPoint, t);
        transform.position = new Vector3(currentPosition.x, currentPosition.y, transform.position.z);
        if (t >= 1)
        {
            // Reverse direction and restart a full leg from now.
            Vector3 p = StartPoint;
            StartPoint = FinishPoint;
            FinishPoint = p;
            this._StartTime = Time.time;
            this._FinishTime = this._StartTime + this.PeriodTime;
            this._RemainTime = this._FinishTime - this._StartTime;
        }
    }
    void LateUpdate()
    {
        // Only the hole tagged FinishHole changes look, once no coins remain.
        if (GameController.GetComponent<GameController>().RemainCoin==0 && gameObject.tag == "FinishHole")
        {
                GetComponent<SpriteRenderer>().sprite = FinishHole;
        }
    }
}
