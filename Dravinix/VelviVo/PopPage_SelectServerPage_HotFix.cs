/*
 * Shows a popup for choosing a server region. The page loads each region's cached account profile
 * from PlayerPrefs, asks each region's server whether a profile exists, and sets up one bound row
 * per region offered on the current platform. Each row shows the region name, a fluency icon from
 * the server state and whether an account exists, which it reads from the page's ServerAccounts.
 * Choosing a new row saves that region and returns to the base select page. Dismissing the page
 * writes profiles with a nonzero id back to PlayerPrefs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UIBinding;
using GameFramework;
using MiniJSON;
using UnityEngine.UI;
namespace VelviVo
{
    using Dravinix;
    public class ServerItem: ItemContext
    {
        private readonly BoolProperty _privateSelectedProperty = new BoolProperty();
        private readonly Property<string> _privateFluencyIconProperty = new Property<string>();
        private readonly Property<string> _privateServerNameProperty = new Property<string>();
        private readonly BoolProperty _privateHasAccountProperty = new BoolProperty();
        public bool Selected { get { return _privateSelectedProperty.GetValue(); } set { _privateSelectedProperty.SetValue(value); }  }
        public string FluencyIcon { get { return _privateFluencyIconProperty.GetValue(); } set { _privateFluencyIconProperty.SetValue(value); }  }
        public string ServerName { get { return _privateServerNameProperty.GetValue(); } set { _privateServerNameProperty.SetValue(value); }  }
        public bool HasAccount { get { return _privateHasAccountProperty.GetValue(); } set { _privateHasAccountProperty.SetValue(value); }  }
        
        private ServerRegion _region;
        private ServerState _serverState;
        private PopPage_SelectServer _page;


        /// <summary>
        /// Call this before Update or Click, since both use _page and _region. Selected is true
        /// only when this row's region equals the region passed in as selected.
        /// </summary>
        public void SetUp(ServerRegion serverRegion, ServerRegion selectedRegion, PopPage_SelectServer page)
        {
            _page = page;
            _region = serverRegion;
            Selected = selectedRegion == serverRegion;
            ServerName = LocalizeUtils.GetServerName(serverRegion);
            Update();
        }

        public void Update()
        {
            _serverState = MonoSingletonAC<ServerMgr>.Inst.GetServerState(_region);
            FluencyIcon = UIDataUtils.GetFluencyIcon(_serverState);
            // A row shows an account only if the map has an entry for the region, that entry is
            // not null and its id is nonzero. A cached profile that failed to load keeps id 0.
            HasAccount = _page.ServerAccounts.ContainsKey(_region) && _page.ServerAccounts[_region] != null && _page.ServerAccounts[_region].id != 0;
        }

        public override void Click()
        {
            Debug.Log(Selected + "  "+_region);
            // Tapping the region that is already selected only hides the popup. Nothing is saved
            // or redrawn.
            if (Selected)
            {
                PageMgr.Hide("PopPage_SelectServer");
            }
            else
            {
                // The region is stored as its integer value, and the rows are set up again before
                // the popup closes.
                PlayerPrefs.SetInt("SelectedRegion", (int)_region);
                _page.UpdatePage();
                _page.OnTapClose();
            }
		}
    }
    public class PopPage_SelectServer: AbstractPage
    {
        public class BrieflyProfile
        {
            public int id;
            public string UserAlias;
            public string UserAvatar;
            public int Exp;
            public BrieflyProfile(Dictionary<string, object> dictionary)
            {
                Load(dictionary);
            }
            public BrieflyProfile(string json)
            {
                var dictionary = Json.Deserialize(json) as Dictionary<string, object>;
                Load(dictionary);
            }
            /// <summary>
            /// A null dictionary, as when the JSON is not an object, leaves every field at its
            /// default, so id is 0. Any read failure is only logged, and fields read earlier stay
            /// set. For example, if "UserAvatar" is missing, id and UserAlias are filled,
            /// UserAvatar stays null and Exp stays 0.
            /// </summary>
            private void Load(IDictionary<string, object> dictionary)
            {
                if (dictionary != null)
                {
                    try
                    {
                        id = Convert.ToInt32(dictionary["id"]);
                        UserAlias = dictionary["UserAlias"].ToString();
                        UserAvatar = dictionary["UserAvatar"].ToString();
                        Exp = Convert.ToInt32(dictionary["Exp"]);
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }

                
            }
            public string ToJson()
            {
                var dict = new Dictionary<string, object>
                {
                    {"id", id},
                    {"UserAlias", UserAlias},
                    {"UserAvatar", UserAvatar},
                    {"Exp", Exp}
                };
                return Json.Serialize(dict);
            }
        }

        private readonly Collection<ServerItem> _privateItemList = new Collection<ServerItem>();

        /// <summary>
        /// Values may be null for regions that have no cached or fetched profile. ServerItem reads
        /// this map and OnDismiss saves it.
        /// </summary>
        public Dictionary<ServerRegion, BrieflyProfile> ServerAccounts = new Dictionary<ServerRegion, BrieflyProfile>(new ServerRegionComparer());

        public UIBinding.Collection<ServerItem> ItemList { get { return _privateItemList; }  }

        /// <summary>
        /// The rows depend on the platform. Android gets Global at index 0 and Mainland at index 1.
        /// The Windows player and the editor get only Global, and the macOS editor and player get
        /// only Mainland. Other platforms set up no rows.
        /// </summary>
        public void UpdatePage()
        {
            var region = Utils.GetSelectRegion();
            if (GameConfig.Platform == Platform.Android)
            {
                ServerItem item = UIBindingHelper.GetItem<ServerItem>(0, ItemList);
                item.SetUp(ServerRegion.Global, region, this);
                item = UIBindingHelper.GetItem<ServerItem>(1, ItemList);
                item.SetUp(ServerRegion.Mainland, region, this);
            }
            else if (GameConfig.Platform == Platform.WindowsPlayer || GameConfig.Platform == Platform.Editor)
            {
                ServerItem item = UIBindingHelper.GetItem<ServerItem>(0, ItemList);
                item.SetUp(ServerRegion.Global, region, this);
            }
            else if(GameConfig.Platform == Platform.OSXEditor || GameConfig.Platform == Platform.OSXPlayer)
            {
                ServerItem item = UIBindingHelper.GetItem<ServerItem>(0, ItemList);
                item.SetUp(ServerRegion.Mainland, region, this);
            }
        }

        public string GetKey(ServerRegion region)
        {
            // Joins the user id with the region, so each user and region pair has its own
            // PlayerPrefs entry.
            return Identifys.UserId + region;
        }

        public override void OnCreate()
        {
            foreach (var r in MonoSingletonAC<ServerMgr>.Inst.ServerRegions)
            {
                // Cached profiles are loaded first so rows can show accounts before any reply
                // arrives. A missing cache entry stores null explicitly.
                var json = PlayerPrefs.GetString(GetKey(r));
                if (!String.IsNullOrEmpty(json))
                {
                    ServerAccounts[r] = new BrieflyProfile(json);
                }
                else
                {
                    ServerAccounts[r] = null;
                }
                // Copy of the loop variable for the callback, so each reply updates the region its
                // request was sent for.
                var r1 = r;
                var url = ServerConfig.GetUrl(r);
                var param = new JsonRPCParam
                {
                    Method = "CheckHasProfile",
                }; 
                // A reply may arrive after UpdatePage below has run. A "profile" dictionary
                // replaces the cached entry, and a reply without one leaves the entry as it was.
                AsyncJsonRPC.OnRequestSuccess(AsyncJsonRPC.Request(url, r, param), (t) =>
                {
                    if (t.ContainsKey("profile"))
                    {
                        var dictionary = t["profile"] as Dictionary<string, object>;
                        if (dictionary != null) ServerAccounts[r1] = new BrieflyProfile(dictionary);
                    }
                });
            }
            UpdatePage();
        }
        
        public override void OnBringIn()
        {

        }

        /// <summary>
        /// Only profiles with a nonzero id are saved. A null entry or one with id 0 writes nothing,
        /// so any older saved value under that key stays.
        /// </summary>
        public override void OnDismiss()
        {
            foreach (var item in ServerAccounts)
            {
                var brieflyProfile = item.Value;
                if (brieflyProfile != null)
                {
                    if (brieflyProfile.id != 0)
                        PlayerPrefs.SetString(GetKey(item.Key), item.Value.ToJson());
                }
            }
        }

        /// <summary>
        /// Refreshes each row's fluency icon and account flag, which lets profiles fetched after
        /// OnCreate appear in the list.
        /// </summary>
        void Update()
        {
            for (var i = 0; i < ItemList.Count; i++)
            {
                var serverItem = ItemList.GetItem(i);
                if (serverItem != null) serverItem.Update();
            }
        }

        public void OnTapClose()
        {
            Hide();
            PageMgr.ShowBasePage("SelectServerPage");
        }
    }
}
