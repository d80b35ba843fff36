/*
 * Binds a string key to a RawImage: the key loads a texture through
 * Loader.PlaneDisplayTextureLoader, and the image is sized to the recorded original size scaled by
 * Scale, or to its native size when no size is recorded. A null or empty key, or a texture that
 * fails to load, leaves the image as it was.
 */
using UnityEngine;
using UnityEngine.UI;
using UIBinding;

[RequireComponent(typeof(RawImage))]
public class PlaneDisplayTextureBinding : UGUIRawImageBinding
{
    protected override void ApplyNewValue(string newValue)
    {
        TextureCompressed = true;
        
        if (RawImage != null && !string.IsNullOrEmpty(newValue))
        {
            var texture = Loader.PlaneDisplayTextureLoader(newValue);
            if (texture != null)
            {
                RawImage.texture = texture;
                TextureOriginalSize = TextureSizeLoader(newValue);
                if (TextureOriginalSize != Vector2.zero)
                {
                    // Component-wise product: an original size of (256, 128) with Scale (0.5, 0.5)
                    // gives a sizeDelta of (128, 64).
                    RawImage.rectTransform.sizeDelta = Vector2.Scale(TextureOriginalSize, Scale);
                }
                else
                {
                    SetNativeSize(RawImage, Scale);
                }
            }
        }
    }
}
