/*
 * Turns pointer drags on the joystick image, and keyboard axes, into a direction that is sent
 * every frame to GameController.LevelMoveBall. The pointer handlers set InputDirection and move
 * the knob. Update replaces the direction with any non-zero axis input before sending it. Lifting
 * the pointer zeroes the direction and recenters the knob. Start needs objects named
 * "GameController" and "JoystickBall".
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class JoystickController : MonoBehaviour, IDragHandler, IPointerDownHandler, IPointerUpHandler {
    private Vector3 InputDirection;
    private GameObject JoystickBall;
    private GameObject GameController;

    // Start is called before the first frame update
    void Start() {
        GameController = GameObject.Find("GameController");
        JoystickBall = GameObject.Find("JoystickBall");

        Color tJoystickColor = gameObject.GetComponent<Image>().color;
        tJoystickColor.a = 0.6f;
        gameObject.GetComponent<Image>().color = tJoystickColor;
        tJoystickColor = JoystickBall.GetComponent<Image>().color;
        tJoystickColor.a = 0.3f;
        JoystickBall.GetComponent<Image>().color = tJoystickColor;
    }

    public virtual void OnDrag(PointerEventData pPED) {
        Vector2 tPosition = Vector2.zero;
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(gameObject.GetComponent<Image>().rectTransform, pPED.position, Camera.main, out tPosition)) {
            // Dividing by the rect size turns the local offset into a fraction of the joystick's
            // width and height.
            tPosition.x = tPosition.x / gameObject.GetComponent<Image>().rectTransform.sizeDelta.x;
            tPosition.y = tPosition.y / gameObject.GetComponent<Image>().rectTransform.sizeDelta.y;

            // This maps the point to about -1..1 around the center, whichever edge the pivot sits
            // on. With pivot 0, a point at 0.75 of the width gives 0.5. With pivot 1, a point at
            // -0.25 also gives 0.5.
            var tX = (gameObject.GetComponent<Image>().rectTransform.pivot.x == 1f) ? tPosition.x * 2 + 1 : tPosition.x * 2 - 1;
            var tY = (gameObject.GetComponent<Image>().rectTransform.pivot.y == 1f) ? tPosition.y * 2 + 1 : tPosition.y * 2 - 1;

            InputDirection = new Vector3(tX, tY, 0);
            // Corner drags are cut to unit length, while smaller offsets keep their size.
            InputDirection = (InputDirection.magnitude > 1) ? InputDirection.normalized : InputDirection;

            // The knob uses the unclamped tX and tY and moves a third of the joystick's size per
            // unit.
            JoystickBall.GetComponent<Image>().rectTransform.anchoredPosition = new Vector3(tX * (gameObject.GetComponent<Image>().rectTransform.sizeDelta.x / 3), tY * (gameObject.GetComponent<Image>().rectTransform.sizeDelta.y / 3));
            MoveBall();
        }
    }
    public virtual void OnPointerDown(PointerEventData pPED) {
        OnDrag(pPED);
    }
    public virtual void OnPointerUp(PointerEventData pPED) {
        InputDirection = Vector3.zero;
        JoystickBall.GetComponent<Image>().rectTransform.anchoredPosition = Vector3.zero;
    }

    // Update is called once per frame
    void Update() {
        float tMoveX = Input.GetAxis("Horizontal");
        float tMoveY = Input.GetAxis("Vertical");

        // Any non-zero axis value replaces the direction; Vertical is its y.
        if (tMoveX != 0 || tMoveY != 0) {
            Vector3 dir = new Vector3(tMoveX, tMoveY, 0);
            if (dir.magnitude > 0) {
                InputDirection = dir;
            }
        }
        // The direction is sent every frame, including a zero direction when there is no input.
        MoveBall();
    }

    public void MoveBall() {
        GameController.GetComponent<GameController>().LevelMoveBall(InputDirection);
    }
}
