/*
 * Fits the main orthographic camera to the sprite's pixel width, then scales the sprite to fill
 * that camera view. It also runs in edit mode. Start must size the camera first, because
 * ResizeImage reads the orthographic size set there. Update keeps the sprite's up axis matched to
 * the camera's.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class BackgroundController : MonoBehaviour {
    // Start is called before the first frame update
    void Start() {
        ResizeCamera();
        ResizeImage();
    }

    // Update is called once per frame
    void Update() {
        transform.up = Camera.main.transform.up;
    }

    void ResizeCamera() {
        Sprite tSprite = gameObject.GetComponent<SpriteRenderer>().sprite;

        // For example, a sprite 1080 pixels wide and 10.8 units wide gives 100 pixels per unit.
        float pixelsPerUnit = tSprite.rect.width / tSprite.bounds.size.x;

        var width = tSprite.rect.width;
        // This keeps the screen's aspect ratio. On a 1080x1920 portrait screen the height is 1920,
        // so the orthographic size is 1920 / 2 / 100 = 9.6.
        var height = width * Screen.height / Screen.width;

        float newCameraSize = height / 2f / pixelsPerUnit;
        Camera.main.orthographicSize = newCameraSize;
    }

    void ResizeImage() {
        SpriteRenderer sr = GetComponent<SpriteRenderer>();

        float cameraHeight = Camera.main.orthographicSize * 2;
        Vector2 cameraSize = new Vector2(Camera.main.aspect * cameraHeight, cameraHeight);
        Vector2 spriteSize = sr.sprite.bounds.size;
        Vector2 scale = transform.localScale;
        // A wide view scales by width and a tall one by height. The single factor multiplies the
        // existing localScale, so proportions are kept.
        if (cameraSize.x >= cameraSize.y) {
            scale *= cameraSize.x / spriteSize.x;
        } else {
            scale *= cameraSize.y / spriteSize.y;
        }

        transform.position = Vector2.zero;
        transform.localScale = scale;
    }
}
