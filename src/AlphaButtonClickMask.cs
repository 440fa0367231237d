/*
 * Lets clicks on a UI Image count only where the sprite is visibly opaque under the pointer. Start
 * checks once that the texture can be read, and logs an error if not. The canvas raycaster then
 * calls IsRaycastLocationValid on each hit test, which maps the screen point into the sprite's
 * texture and samples its alpha.
 */
using UnityEngine.UI;
using UnityEngine;

public class AlphaButtonClickMask : MonoBehaviour, ICanvasRaycastFilter
{
    protected Image _image;
    public void Start()
    {
        _image = GetComponent<Image>();
        Texture2D texture2D = _image.sprite.texture;
        bool isTextureUnreadable = false;
        if (texture2D != null)
        {
            try
            {
                // GetPixels32 throws a UnityException when the texture is not readable, which is
                // how readability is tested here; the returned pixels are discarded.
                texture2D.GetPixels32();
            }
            catch (UnityException unityexception)
            {
                Debug.LogError(unityexception.Message);
                isTextureUnreadable = true;
            }
        }
        else
        {
            isTextureUnreadable = true;
        }
        if (isTextureUnreadable)
        {
            Debug.LogError("This script need an Image with a readbale Texture2D to work.");
        }
    }

    public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
    {
        Vector2 localPoint;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(_image.rectTransform, sp, eventCamera, out localPoint);
        Vector2 pivot = _image.rectTransform.pivot;
        // Turns the pivot-relative local point into a 0 to 1 fraction of the rect; e.g. pivot 0.5
        // and x = -50 on a 200-wide rect gives 0.25.
        localPoint = new Vector2(localPoint.x / _image.rectTransform.rect.width + pivot.x, localPoint.y / _image.rectTransform.rect.height + pivot.y);
        // Scales into the sprite's pixel area within its texture; the two divisions below turn
        // that into UVs for sampling.
        Vector2 uv = new Vector2(_image.sprite.rect.x + localPoint.x * _image.sprite.rect.width, _image.sprite.rect.y + localPoint.y * _image.sprite.rect.height);
        uv.x /= _image.sprite.texture.width;
        uv.y /= _image.sprite.texture.height;
        // Alpha above 0.1 counts as a hit, and fainter pixels let the click pass through.
        return _image.sprite.texture.GetPixelBilinear(uv.x, uv.y).a > 0.1f;
    }
}
