using System;
using UnityEngine;
using UnityEngine.UI;
namespace UIBinding
{
	/// <summary>
	/// Sets a raw image's texture from a path string; TextureLoader and TextureSizeLoader are the
	/// shared loaders the other raw image bindings use too.
	/// </summary>
	public class UGUIRawImageBinding : StringBinding
	{
		public static Func<string, Texture> TextureLoader;
		/// <summary>
		/// Gives a texture's original size, for textures loaded smaller than they are shown.
		/// </summary>
		public static Func<string, Vector2> TextureSizeLoader;
		public RawImage RawImage;
		public bool MakePixelPerfect = true;
		public Vector2 Scale = Vector2.one;
		/// <summary>
		/// When set, the size comes from TextureSizeLoader instead of the loaded texture.
		/// </summary>
		public bool TextureCompressed;
		public Vector2 TextureOriginalSize;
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
		protected override void ApplyNewValue (string newValue)
		{
			if (RawImage != null && !string.IsNullOrEmpty (newValue) && TextureLoader != null) {
				Texture texture = TextureLoader (newValue);
				if (texture != null) {
					RawImage.texture = texture;
					if (TextureCompressed && TextureSizeLoader != null) {
						TextureOriginalSize = TextureSizeLoader (newValue);
						RawImage.rectTransform.sizeDelta = Vector2.Scale (TextureOriginalSize, Scale);
					} else if (MakePixelPerfect) {
						SetNativeSize (RawImage, Scale);
					}
				}
			}
		}
		/// <summary>
		/// Sizes the raw image to its texture's pixel size times scale.
		/// </summary>
		public static void SetNativeSize (RawImage rawImage, Vector2 scale)
		{
			if (rawImage.texture == null)
				return;
			rawImage.rectTransform.anchorMax = rawImage.rectTransform.anchorMin;
			rawImage.rectTransform.sizeDelta = Vector2.Scale (new Vector2 (rawImage.texture.width, rawImage.texture.height), scale);
			rawImage.SetAllDirty ();
		}
	}
}
