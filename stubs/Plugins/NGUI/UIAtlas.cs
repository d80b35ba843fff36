// Stand-in for NGUI's UIAtlas and UISpriteData: the sprite sheet a UISprite draws from, with each sprite's name and size.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
    public List<UISpriteData> spriteList = new List<UISpriteData>();

    public BetterList<string> GetListOfSprites()
    {
        BetterList<string> names = new BetterList<string>();
        foreach (UISpriteData s in spriteList) names.Add(s.name);
        return names;
    }
}

public class UISpriteData
{
    public string name;
    public int width, height;
}
