using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Puts a sprite on the Image and sizes the Image to the sprite.
/// </summary>
public class ImageSpriteSizeSetter : MonoBehaviour
{
    public Image image;

    public void SetSprite(Sprite sprite)
    {
        if (image == null)
            image = GetComponent<Image>();
        image.sprite = sprite;
        image.SetNativeSize();
    }
}
