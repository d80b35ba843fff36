/*
 * Plain data record pairing an item name with a count and bonus type.
 */
using System;
public class AnniversaryBoundsItem
{
	public string ItemName
	{
		get;
		set;
	}
	public int ItemCount
	{
		get;
		set;
	}
	public BonusType Type
	{
		get;
		set;
	}
}
