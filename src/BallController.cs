/*
 * Sends the ball's collisions to the GameController object, which is found by name at Start. The
 * object hit is sorted by its tag: coin, black hole or finish hole.
 */
using UnityEngine;

public class BallController : MonoBehaviour {

    GameObject GameController;
    // Start is called before the first frame update
    void Start() {
        GameController = GameObject.Find("GameController");
    }

    void OnCollisionEnter2D(Collision2D pColl) {
        if (pColl.gameObject.tag == "Coin") {
            // A deactivated coin no longer collides, so it is counted once.
            pColl.gameObject.SetActive(false);
            GameController.GetComponent<GameController>().CoinClick();
        }
        if (pColl.gameObject.tag == "BlackHole") {
            GameController.GetComponent<GameController>().BlackHoleClick();
        }
        if (pColl.gameObject.tag == "FinishHole") {
            // Reaching the finish while coins remain is handled the same as falling into a black
            // hole.
            if (GameController.GetComponent<GameController>().RemainCoin > 0) {
                GameController.GetComponent<GameController>().BlackHoleClick();
            } else {
                GameController.GetComponent<GameController>().FinishHoleClick();
            }
        }
    }
}
