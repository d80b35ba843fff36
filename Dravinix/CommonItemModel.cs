/*
 * One bindable row that holds an item name and a sprite name, used as the element type of
 * CommonModel's three tables.
 */
using EZData;
using UnityEngine;

public class CommonItemModel : EZData.Context
{
    private readonly EZData.Property<string> _privateItemNameProperty = 
        new EZData.Property<string>();

    private readonly EZData.Property<string> _privateItemSpriteNameProperty = 
        new EZData.Property<string>();

    /// <summary>
    /// Each ...Property getter exposes the EZData property object for binding, and the plain
    /// property reads or writes its value through it.
    /// </summary>
    public EZData.Property<string> ItemNameProperty
    {
        get { return _privateItemNameProperty; }
    }

    public string ItemName
    {
        get
        {
            return ItemNameProperty.GetValue();
        }
        set
        {
            ItemNameProperty.SetValue(value);
        }
    }

    public EZData.Property<string> ItemSpriteNameProperty
    {
        get { return _privateItemSpriteNameProperty; }
    }

    public string ItemSpriteName
    {
        get
        {
            return ItemSpriteNameProperty.GetValue();
        }
        set
        {
            ItemSpriteNameProperty.SetValue(value);
        }
    }
}
