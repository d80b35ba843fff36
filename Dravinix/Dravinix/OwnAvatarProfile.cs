/*
 * Tracks which avatars and avatar boxes the player owns and which of each is currently selected.
 * Load rebuilds the two owned-id lists from a JSON object, and LoadAvatar splits one combined
 * string into the current box id and avatar id. The ownership checks combine the config type of
 * each entry, VIP status from ProfileMgr.VipProfile and the owned lists. Purchase and activation
 * send requests through Client.Request. The owned lists change only when Load runs again, not
 * after a purchase.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using Dravinix;

namespace Dravinix
{
    public class OwnAvatarProfile : JsonProfile, IOwnAvatarProfile
    {
        /// <summary>
        /// 已经拥有的头像
        /// </summary>
        private List<string> mOwnAvatarList;

        /// <summary>
        /// 已经拥有的头像框
        /// </summary>
        private List<string> mOwnAvatarBoxList;

        /// <summary>
        /// 当前头像 id
        /// </summary>
        private string currentAvatar;

        /// <summary>
        /// 当前头像框 id
        /// </summary>
        private string CurrentAvatarBoxId;

        /// <summary>
        /// 用户的头像信息
        /// </summary>
        private string userAvatar;

        /// <summary>
        /// 用户的头像信息+头像框信息
        /// </summary>
        public string UserAvatar
        {
            get
            {
                return userAvatar;
            }
            private set
            {
                userAvatar = value;
            }
        }

        /// <summary>
        /// 加载用户的头像信息
        /// </summary>
        /// <param name="avatar"></param>
        public void LoadAvatar(string avatar)
        {
            // The combined string must be at least 8 characters long: the first four are the box
            // id and the next four the avatar id. For example, "ABCDEFGH" gives box "ABCD" and
            // avatar "EFGH". A shorter string makes Substring throw ArgumentOutOfRangeException
            // after UserAvatar has already been set.
            UserAvatar = avatar;
            currentAvatar = avatar.Substring(4, 4);
            CurrentAvatarBoxId = avatar.Substring(0, 4);
        }

        /// <summary>
        /// 获取当前选择头像ID
        /// </summary>
        /// <returns></returns>
        public string GetCurrentAvatar()
        {
            return currentAvatar;
        }

        /// <summary>
        /// 获取当前选择头像框ID
        /// </summary>
        /// <returns></returns>
        public string GetCurrentAvatarBoxId()
        {
            return CurrentAvatarBoxId;
        }

        /// <summary>
        /// Both lists start empty, so IsOwn and IsBoxOwn work before the first Load and grant only
        /// the ownership that comes from the config type.
        /// </summary>
        public OwnAvatarProfile()
        {
            mOwnAvatarList = new List<string>();
            mOwnAvatarBoxList = new List<string>();
        }


        #region 购买  
        /// <summary>
        /// 购买头像
        /// </summary>
        /// <param name="id"></param>
        public void PurchaseAvatar(string id)
        {
            // The continuation is scheduled on the caller's synchronization context, so this must
            // be called from a thread that has one, such as Unity's main thread. Otherwise
            // TaskScheduler.FromCurrentSynchronizationContext throws. The follow-up runs only when
            // the reply reports Success.
            Client.Request("PurchaseAvatar", id).ContinueWith(t =>
            {
                if (t.Result.Success)
                {
                    HandleAfter_PurchaseAvatar(id);
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// 购买头像之后
        /// </summary>
        /// <param name="id"></param>
        private void HandleAfter_PurchaseAvatar(string id)
        {
            MonoSingleton<TipsMar>.Inst.Create("PurchaseSuccess", TipsType.Common);
            // The price is built from the avatar config's priceType and priceVal and passed with
            // the id to GA.GameAnalysis.GA_PurchaseAvatar. mOwnAvatarList is not touched here.
            var tmp = CfgDataCollection.GetOwnAvatarCfgData().GetAvatarInfo(id);
            ResCost Price = new ResCost(tmp.priceType, tmp.priceVal);
            GA.GameAnalysis.GA_PurchaseAvatar(Price, id);
        }

        /// <summary>
        /// 设置激活头像
        /// </summary>
        /// <param name="id"></param>
        public void SetActiveAvatar(string id)
        {
            // The request is sent only for an id that IsOwn accepts; its reply is neither awaited
            // nor checked.
            if (IsOwn(id))
            {
                Client.Request("PurchaseAvatar", id);
            }
        }

        /// <summary>
        /// 设置激活头像框
        /// </summary>
        /// <param name="id"></param>
        public void SetActiveAvatarBox(string id)
        {
            // The request is sent only for a box that IsBoxOwn accepts, and its reply is not
            // checked.
            if (IsBoxOwn(id))
            {
                Client.Request("PurchaseAvatarBox", id);
            }
        }

        /// <summary>
        /// 是否拥有头像
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool IsOwn(string id)
        {
            var info = CfgDataCollection.GetOwnAvatarCfgData().GetAvatarInfo(id);
            // Types 1 and 2 count as owned for everyone, type 4 only while
            // ProfileMgr.VipProfile.IsVip() is true. Any other type counts only when the id
            // appeared in the last Load.
            if (info.type == 1 || info.type == 2)
            {
                return true;
            }
            if (info.type == 4)
            {
                return ProfileMgr.VipProfile.IsVip();                
            }
            return mOwnAvatarList.Contains(id);
        }
        /// <summary>
        /// 购买头像框
        /// </summary>
        public void PurchaseAvatarBox(string id)
        {
            Client.Request("PurchaseAvatarBox", id).ContinueWith(t =>
              {
                  if (t.Result.Success)
                  {
                      HandleAfter_PurchaseAvatarBox(id);
                  }
              }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// 购买头像框之后
        /// </summary>
        /// <param name="id"></param>
        private void HandleAfter_PurchaseAvatarBox(string id)
        {
            // The success tip appears only while PopPage_AvatarEdit is shown, whereas an avatar
            // purchase always shows it.
            AbstractPage w = PageMgr.GetPage("PopPage_AvatarEdit");
            if (w != null && w.Shown == true)
            {
                MonoSingleton<TipsMar>.Inst.Create("PurchaseSuccess", TipsType.Common);
            }


            var tmp = CfgDataCollection.GetOwnAvatarCfgData().GetAvatarBoxInfo(id);
            ResCost Price = new ResCost(tmp.priceType, tmp.priceVal);
            // Only a positive priceVal is reported, so a box costing 0 produces no
            // GA_PurchaseAvatarBox call. The box config type is sent along with the price and id.
            if (tmp.priceVal > 0)
            {
                GA.GameAnalysis.GA_PurchaseAvatarBox(Price, id, tmp.type);
            }            
        }

        /// <summary>
        /// 是否拥有头像框
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool IsBoxOwn(string id)
        {
            var info = CfgDataCollection.GetOwnAvatarCfgData().GetAvatarBoxInfo(id);
            // Boxes use other type numbers than avatars: type 1 is always owned, type 3 needs VIP,
            // and the rest need the id in mOwnAvatarBoxList.
            if (info.type == 1)
            {
                return true;
            }
            if (info.type == 3)
            {
                return ProfileMgr.VipProfile.IsVip();
            }
            return mOwnAvatarBoxList.Contains(id);
        }
        #endregion

        protected override void Load(string jsonContent)
        {
            // Both lists are emptied before parsing, so a failed parse leaves only the ownership
            // that IsOwn and IsBoxOwn grant by type.
            mOwnAvatarList.Clear();
            mOwnAvatarBoxList.Clear();
            try
            {
                var data = MiniJSON.Json.Deserialize(jsonContent) as Dictionary<string, object>;
                if (data != null)
                {
                    var avatarlst = DataUtil.TryGetList(data, "avatar");
                    if (avatarlst != null)
                    {
                        foreach (var item in avatarlst)
                        {
                            // Items are stored through ToString, so a JSON number becomes its
                            // decimal text. A repeated id is added only once.
                            if (!mOwnAvatarList.Contains(item.ToString()))
                            {
                                mOwnAvatarList.Add(item.ToString());
                            }
                        }
                    }
                    var AvatarBoxlst = DataUtil.TryGetList(data, "avatarBox");
                    if (AvatarBoxlst != null)
                    {
                        foreach (var item in AvatarBoxlst)
                        {
                            if (!mOwnAvatarBoxList.Contains(item.ToString()))
                            {
                                mOwnAvatarBoxList.Add(item.ToString());
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Only the stack trace is logged, and the lists keep whatever was added before the
                // exception.
                Debugger.LogError(e.StackTrace);
            }
        }
    }
}
