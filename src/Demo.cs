/*
 * Shows the result of a screenshot upload. Start subscribes to the uploader's success event, and
 * the handler shows the returned link and turns the uploaded texture into a sprite for display.
 */
using UnityEngine;
using UnityEngine.UI;

public class Demo : MonoBehaviour
{
    public ImageUploader imageUploader;
    public Text text;
    public Image image;

    // Start is called before the first frame update
    void Start()
    {
        imageUploader = FindObjectOfType<ImageUploader>();
        imageUploader.OnUploadSucceed += HandleOnUploadSucceed;
    }

    void HandleOnUploadSucceed()
    {
        text.text = imageUploader.LinkToScreenShot;

        // The rect covers the whole texture and the pivot (0.5, 0.5) centres the sprite, so a
        // 1920x1080 screenshot becomes one 1920x1080 sprite.
        Sprite sprite = Sprite.Create(imageUploader.Screenshot, new Rect(0, 0, imageUploader.Screenshot.width, imageUploader.Screenshot.height), new Vector2(0.5f, 0.5f));
        image.sprite = sprite;
    }
}
