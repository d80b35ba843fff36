/*
 * Makes an avatar bigger and more opaque the closer it is to world x = 0, for example in a
 * scrolling row.
 */
using UnityEngine;

public class AvatarScale : MonoBehaviour {

	Transform myTransform;

	float distance = 130f;
	float minScale = 1f;
	float maxScale = 1.3f;

	UISprite[] sprites;

	// Use this for initialization
	void Awake () {
		myTransform = transform;
		// Converts the fade range into world units, because Update compares it with world
		// position.
		distance *= myTransform.lossyScale.x;
		sprites = GetComponentsInChildren<UISprite>();
	}
	
	// Update is called once per frame
	void Update () {
		// Goes linearly from 1.3 at x = 0 to 1 at |x| = distance; the clamp holds 1 beyond that.
		// At half the distance the scale is 1.15.
		float scaleValue = (minScale - maxScale) / distance * Mathf.Abs(myTransform.position.x)
			+ maxScale;
		scaleValue = Mathf.Clamp(scaleValue, minScale, maxScale);
		myTransform.localScale = new Vector3(scaleValue, scaleValue, scaleValue);

		// Alpha is 1 at scale 1.3 and 0.4 at scale 1; at scale 1.15 it is 0.7.
		float alphaValue = 1f - (maxScale - scaleValue) * 2f;
		foreach(UISprite sprite in sprites)
		{
			sprite.alpha = alphaValue;
		}
	}

	[ContextMenu("SetAvarat")]
	public void SetAvarat()
	{
		UITexture texture = GetComponentInChildren<UITexture>();
		// Loads the texture named after this GameObject from Resources when run from the Inspector
		// context menu.
		texture.mainTexture = Resources.Load<Texture2D>("Texture/Avatar/Avatar_" + gameObject.name);
	}
}
