/*
 * Sets the sprites of a head renderer and two bullet renderers from a weapon id. BindCannon looks
 * the id up in two static tables that map it to an index into the ring and bullet sprite arrays.
 * Unknown ids, and indices past an array's end, both fall back to element 0. A null array yields a
 * null sprite, which is assigned as is.
 */
using UnityEngine;
using System.Collections.Generic;

public class BulletDisplay : MonoBehaviour
{
	//头部的贴图组件
	public SpriteRenderer headRenderer;
	//子弹1贴图组件
	public SpriteRenderer bulletRenderer1;
	//子弹2贴图组件
	public SpriteRenderer bulletRenderer2;

	//头部的贴图  0,初级加农炮  1,相位加农炮 2.电磁加农炮
	public Sprite[] ringsSprite;
	//子弹的贴图 0,初级加农炮  1,相位加农炮 2.电磁加农炮
	public Sprite[] bulletSprite;

	void Awake()
	{
		
	}

	//绑定武器上
	public void BindCannon(int weaponId)
	{
		Sprite bulletSpriteObj = GetCannonSprite (weaponId);
		if (bulletRenderer1 != null) {
			bulletRenderer1.sprite = bulletSpriteObj;
		}
		if (bulletRenderer2 != null) {
			bulletRenderer2.sprite = bulletSpriteObj;
		}
		//添加圆环
		if (headRenderer != null) {
			// The ring lookup runs only when a head renderer is set; the bullet sprite is looked
			// up regardless.
			Sprite ringSpriteObj = GetRingSprite (weaponId);
			headRenderer.sprite = ringSpriteObj;
		}
	}


	/// <summary>
	/// Weapon id to ring sprite index; for example 23 gives index 1, and an unlisted id such as 26
	/// falls through to index 0.
	/// </summary>
	static Dictionary<int,int> ringSpriteDic = new Dictionary<int, int>()
	{
		{21,0},
		{22,1},
		{23,1},
		{24,2},
		{25,2},
	};

	//头部贴图
	Sprite GetRingSprite(int weaponId)
	{
		if (ringsSprite != null) {
			int spriteIndex = 0;
			if (!ringSpriteDic.TryGetValue (weaponId, out spriteIndex)) {
				spriteIndex = 0;
			}
			if (spriteIndex < ringsSprite.Length) {
				return ringsSprite [spriteIndex];
			}
			return ringsSprite [0];
		}
		return null;
	}

	static Dictionary<int,int> cannonSpriteDic = new Dictionary<int, int>()
	{
		{21,0},
		{22,1},
		{23,1},
		{24,2},
		{25,2},
	};

	//子弹的贴图
	Sprite GetCannonSprite(int weaponId)
	{
		// Same lookup as GetRingSprite, but it uses cannonSpriteDic and bulletSprite.
		if (bulletSprite != null) {
			int spriteIndex = 0;
			if (!cannonSpriteDic.TryGetValue (weaponId, out spriteIndex)) {
				spriteIndex = 0;
			}
			if (spriteIndex < bulletSprite.Length) {
				return bulletSprite [spriteIndex];
			}
			return bulletSprite [0];
		}
		return null;
	}
}
