/*
 * Picks a texture path from ImagePaths by a bound index, loads it through
 * UGUIRawImageBinding.TextureLoader into a RawImage and, when MakePixelPerfect is set, sizes it
 * with UGUIRawImageBinding.SetNativeSize and Scale.
 */
using UnityEngine;
using UnityEngine.UI;
namespace UIBinding
{
	public class UGUIIndexActiveRawImageBinding : IndexActiveBinding
	{
		public RawImage RawImage;
		public string[] ImagePaths = new string[0];
		public bool MakePixelPerfect = true;
		public Vector2 Scale = Vector2.one;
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
		protected override void ApplyNewValue (int index)
		{
			if (RawImage != null && ImagePaths != null && ImagePaths.Length > 0) {
				// Indices past the end clamp to the last path; an empty path, missing loader or
				// null texture leaves the RawImage as it was.
				if (index >= ImagePaths.Length) {
					index = ImagePaths.Length - 1;
				}
				string path = ImagePaths [index];
				if (!string.IsNullOrEmpty (path) && UGUIRawImageBinding.TextureLoader != null) {
					Texture texture = UGUIRawImageBinding.TextureLoader (path);
					if (texture != null) {
						RawImage.texture = texture;
						if (MakePixelPerfect) {
							UGUIRawImageBinding.SetNativeSize (RawImage, Scale);
						}
					}
				}
			}
		}
	}
}
