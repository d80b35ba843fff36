using UnityEngine;

/// <summary>
/// Support multiple atlas sprite.
/// To reduce atlas texture size.
/// </summary>
[RequireComponent(typeof(UISprite))]
public class UIMultiSprite : MonoBehaviour
{
	public UIAtlas[] atlases;

	UISprite sprite;

	public int width
	{
		get { return sprite.width; }
		set { sprite.width = value; }
	}


	public int height
	{
		get { return sprite.height; }
		set { sprite.height = value; }
	}
	// Use this for initialization
	void Awake() 
	{
		sprite = GetComponent<UISprite>();
	}

	public void SetSprite(string spriteName)
	{
		bool spriteFound = false;
		// The first atlas in array order that contains the name wins; null entries are skipped.
		foreach (var atlas in atlases)
		{
			if (atlas == null) continue;
			if (atlas.GetListOfSprites().Contains(spriteName))
			{
				sprite.atlas = atlas;
				sprite.spriteName = spriteName;
				spriteFound = true;
				break;
			}
		}
		// With no match the atlas is left as it was and only the name changes.
		if (!spriteFound)
		{
			sprite.spriteName = spriteName;
		}
	}

	/// <summary>
	/// Adjust the scale of the widget to make it pixel-perfect.
	/// </summary>
	/// This should be called whenever you want your sprite/label to be displayed pixel-perfect
	public void MakePixelPerfect()
	{
		sprite.MakePixelPerfect();
	}
}
