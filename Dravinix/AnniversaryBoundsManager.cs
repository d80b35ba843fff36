/*
 * Holds the anniversary gift list and decides whether the gift page should pop up. Init walks each
 * top-level key of a string-keyed dictionary and appends one item per key: "diamond" and "gold"
 * carry a count directly, while "cannon" and "missile" carry a nested dictionary that supplies a
 * name and count. Init only appends and never clears, so each call adds to the items already held.
 * HasAnniversaryBounds compares the player's stored receive time with AnniversaryStartTime, and
 * AutoPop requests the page through PageController when that check passes.
 */
using System.Collections.Generic;
using UnityEngine;

///
/// Summary: 周年庆礼包管理器
///

public class AnniversaryBoundsManager : MonoSingleton<AnniversaryBoundsManager>
{
    public List<AnniversaryBoundsItem> AnniversaryBounds = new List<AnniversaryBoundsItem>();
    #region 属性 

    //活动开始时间
    public double AnniversaryStartTime { get; set; }
    //活动结束时间
    public double AnniversaryExpireTime { get; set; }

    #endregion

    void Awake()
    {
        // Keeps this manager and its parsed list alive across scene loads.
        DontDestroyOnLoad(gameObject);
    }
    public void Init(object obj)
    {
        // obj must be a Dictionary<string, object>; any other type casts to null and the loop
        // below then throws.
        Dictionary<string, object> obj1 = obj as Dictionary<string, object>;

        foreach (var item in obj1)
        {
            AnniversaryBoundsItem _item = new AnniversaryBoundsItem();
            if (item.Key == "diamond")
            {
                _item.Type = BonusType.diamond;
                // The value is parsed from its string form, so a non-integer value throws
                // FormatException.
                _item.ItemCount = int.Parse(item.Value.ToString());
            }
            else if (item.Key == "gold")
            {
                _item.Type = BonusType.gold;
                _item.ItemCount = int.Parse(item.Value.ToString());
            }
            else if (item.Key == "cannon" )
            {
                Dictionary<string, object> cannon = item.Value as Dictionary<string, object>;
                // Each entry overwrites the previous one, so with several entries only the last
                // one enumerated survives; for example, {"A":1,"B":2} yields ItemName "B" and
                // ItemCount 2.
                foreach (var _cannon in cannon)
                {
                    _item.ItemName = _cannon.Key;
                    _item.ItemCount = int.Parse(_cannon.Value.ToString());
                }
                _item.Type = BonusType.cannon;
            }
            else if (item.Key == "missile")
            {
                Dictionary<string, object> cannon = item.Value as Dictionary<string, object>;
                foreach (var _cannon in cannon)
                {
                    _item.ItemName = _cannon.Key;
                    _item.ItemCount = int.Parse(_cannon.Value.ToString());
                }
                _item.Type = BonusType.missile;
            }
            // Keys other than the four handled above still add an item, with its fields left at
            // their defaults.
            AnniversaryBounds.Add(_item);
        }
    }
    public override void Release()
    {
    }
    //自動彈
    public bool AutoPop()
    {
        if(HasAnniversaryBounds)
        {
            
            // Returns true once the page has been requested, and false when there is nothing to
            // show.
            MonoSingleton<PageController>.inst.ShowAnniversaryBoundsPage();
            return true;
        }
        return false;
    }
    public  bool HasAnniversaryBounds
    {
        get
        {
            
            
            // Pops only when there are gifts and the last receive time is earlier than the start;
            // for example, start 1000 with receive 900 gives true, and receive 1000 gives false.
            // AnniversaryExpireTime is not checked here.
            if (AnniversaryBounds.Count > 0 && UserProfile.inst.ReceiveAnniversaryBoundsTime < AnniversaryStartTime)
            {
                return true;
            }
             
            return false;
        }
    }


}
