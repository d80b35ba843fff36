/*
 * Defines a base record for a player's public profile and PremiumSnapshot, which keeps four
 * purchased premium flags. PremiumSnapshot converts those flags to and from a JSON list of codes 1
 * to 4: ToJson writes the codes of the set flags, and FromJson rebuilds the flags from such a
 * list.
 */
using System;
using System.Collections.Generic;
using MiniJSON;
using Dravinix;

namespace Dravinix
{
    /// <summary>
    /// It is abstract even though it declares no abstract members, so only subclasses can be
    /// created.
    /// </summary>
    public abstract class PlayerBriefInfo
    {
        public int id;
        //"游戏昵称" String
        public string UserAlias;

        //"经验值"  Integer
        public int Exp;

        public string Avatar;

        //"勋章"   Integer
        public int Medal;

        //"队伍ID" Integer
        public int TeamId;

        //"队伍Abbr" String
        public string TeamName;

        //"队伍Avatar" String
        public string TeamAvatar;
    }

    /// <summary>
    /// 存放已购买的高级选项状态
    /// </summary>
    public class PremiumSnapshot
    {
        //是否购买了经验
        public bool exp { get; private set; }

        //是否购买了黄金
        public bool gold { get; private set; }
        //是否购买了攻击
        public bool attack { get; private set; }
        //是否购买了防御
        public bool armor { get; private set; }

        /// <summary>
        /// The codes are fixed (exp 1, gold 2, attack 3, armor 4) and are written in that order;
        /// for example, exp and armor set gives [1,4]. With no flag set, it returns an empty string
        /// rather than [].
        /// </summary>
        public string ToJson()
        {
            List<int> buyList = new List<int>(4);
            if (this.exp)
            {
                buyList.Add(1);
            }
            if (this.gold)
            {
                buyList.Add(2);
            }
            if (this.attack)
            {
                buyList.Add(3);
            }
            if (this.armor)
            {
                buyList.Add(4);
            }
            if (buyList.Count > 0)
            {
                return Json.Serialize(buyList);
            }
            return string.Empty;
        }

        /// <summary>
        /// Every flag is cleared before parsing, so codes missing from the list end up false;
        /// because the setters are private, this method is the only place in the class that sets
        /// them.
        /// </summary>
        public void FromJson(string json)
        {
            try
            {
                this.exp = false;
                this.gold = false;
                this.attack = false;
                this.armor = false;
                // Input that is not a JSON array leaves every flag false.
                List<object> buyList = Json.Deserialize(json) as List<object>;
                if (buyList != null)
                {
                    foreach (var item in buyList)
                    {
                        // Unknown codes are ignored; an item that Convert.ToInt32 cannot handle
                        // throws, and flags set before it stay set.
                        switch (Convert.ToInt32(item))
                        {
                            case 1:
                                this.exp = true;
                                break;
                            case 2:
                                this.gold = true;
                                break;
                            case 3:
                                this.attack = true;
                                break;
                            case 4:
                                this.armor = true;
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Failures are logged and not rethrown, so the caller keeps a snapshot that may be
                // only partly filled.
                Debugger.LogException(e);
            }
        }
    }
}
