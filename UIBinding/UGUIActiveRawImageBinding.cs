/*
 * Swaps a RawImage's texture on a bound boolean, loading ActivePath or DeactivePath through
 * UGUIRawImageBinding.TextureLoader, then, when MakePixelPerfect is set, sizing it with
 * UGUIRawImageBinding.SetNativeSize and ActiveScale or DeactiveScale.
 */
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace UIBinding
{
	public class UGUIActiveRawImageBinding : BooleanBinding
	{
		public RawImage RawImage;
		public string ActivePath = "";
		public string DeactivePath = "";
		public bool MakePixelPerfect = true;
		[FormerlySerializedAs("Scale")]
		public Vector2 ActiveScale = Vector2.one;
		public Vector2 DeactiveScale = Vector2.one;
		void Reset ()
		{
			OnValidate ();
		}
		protected override void OnValidate ()
		{
			base.OnValidate ();
			if (RawImage == null) {
				RawImage = GetComponent<RawImage> ();
			}
		}
		void Awake ()
		{
			OnValidate ();
		}
		protected override void ApplyNewValue (bool newValue)
		{
			if (RawImage != null) {
				// An empty path for one state means that state keeps whatever texture was shown
				// before; a missing loader or null texture does the same.
				string path = (newValue ? ActivePath : DeactivePath);
				if (!string.IsNullOrEmpty (path) && UGUIRawImageBinding.TextureLoader != null) {
					Texture texture = UGUIRawImageBinding.TextureLoader (path);
					if (texture != null) {
						RawImage.texture = texture;
						// There is no image type check here, unlike the sprite variant.
						if (MakePixelPerfect) {
							UGUIRawImageBinding.SetNativeSize (RawImage, (newValue ? ActiveScale : DeactiveScale));
						}
					}
				}
			}
		}
	}
}
