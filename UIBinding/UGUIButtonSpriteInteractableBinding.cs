/*
 * Ties a Button's interactable flag and an Image's sprite to one bound boolean. The button is
 * toggled first; the sprite is then loaded from ActivePath or DeactivePath through
 * UGUIImageBinding.SpriteLoader and, for Simple images with MakePixelPerfect, resized to native
 * size times ActiveScale or DeactiveScale.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
namespace UIBinding
{
	public class UGUIButtonSpriteInteractableBinding : BooleanBinding
	{
		public Button Button;
		public Image Image;
		public string ActivePath = "";
		public string DeactivePath = "";
		public bool MakePixelPerfect = true;
		public Vector2 ActiveScale = Vector2.one;
		public Vector2 DeactiveScale = Vector2.one;
		protected override void ApplyNewValue (bool newValue)
		{
			if (Button != null) {
				Button.interactable = newValue;
			}
			if (Image != null) {
				// The interactable flag above is set whether or not a sprite loads; an empty path,
				// missing loader or null sprite keeps the previous sprite.
				string path = (newValue ? ActivePath : DeactivePath);
				if (!string.IsNullOrEmpty (path) && UGUIImageBinding.SpriteLoader != null) {
					Sprite sprite = UGUIImageBinding.SpriteLoader (path);
					if (sprite != null) {
						Image.sprite = sprite;
						if (MakePixelPerfect && Image.type == Image.Type.Simple) {
							UGUIImageBinding.SetNativeSize (Image, (newValue ? ActiveScale : DeactiveScale));
						}
					}
				}
			}
		}
		void Reset ()
		{
			OnValidate ();
		}
		protected override void OnValidate ()
		{
			base.OnValidate ();
			if (Button == null) {
				Button = gameObject.GetComponent<Button> ();
			}
			if (Image == null) {
				Image = gameObject.GetComponent<Image> ();
			}
		}
		void Awake ()
		{
			OnValidate ();
		}
	}
}
