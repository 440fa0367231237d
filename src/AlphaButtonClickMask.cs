using UnityEngine.UI;
using UnityEngine;

public class AlphaButtonClickMask : MonoBehaviour, ICanvasRaycastFilter
{
    protected Image _image;
    public void Start()
    {
        _image = GetComponent<Image>();
        Texture2D texture2D = _image.sprite.texture;
        bool flag = false;
        if (texture2D != null)
        {
            try
            {
                // Called only to find out whether the texture is readable; GetPixelBilinear needs
                // that later.
                texture2D.GetPixels32();
            }
            catch (UnityException unityexception)
            {
                Debug.LogError(unityexception.Message);
                flag = true;
            }
        }
        else
        {
            flag = true;
        }
        if (flag)
        {
            Debug.LogError("This script need an Image with a readbale Texture2D to work.");
        }
    }

    /// <summary>
    /// Accepts a click only where the sprite pixel under the pointer has alpha above 0.1, so
    /// transparent areas of the button pass clicks through.
    /// </summary>
    public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
    {
        Vector2 localRay;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(_image.rectTransform, sp, eventCamera, out localRay);
        Vector2 pivot = _image.rectTransform.pivot;
        // Converts the local point to 0..1 across the rect; with pivot 0.5 the rect centre maps to
        // 0.5.
        localRay = new Vector2(localRay.x / _image.rectTransform.rect.width + pivot.x, localRay.y / _image.rectTransform.rect.height + pivot.y);
        Vector2 uv = new Vector2(_image.sprite.rect.x + localRay.x * _image.sprite.rect.width, _image.sprite.rect.y + localRay.y * _image.sprite.rect.height);
        // Divides by the full texture size so sprites packed into an atlas sample their own
        // region.
        uv.x /= _image.sprite.texture.width;
        uv.y /= _image.sprite.texture.height;
        return _image.sprite.texture.GetPixelBilinear(uv.x, uv.y).a > 0.1f;
    }
}
