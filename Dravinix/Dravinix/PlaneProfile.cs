/*
 * Holds the set of planes the player owns and the plane chosen for each slot: the main-screen
 * plane, three sortie slots, three practice slots, one exercise slot and one free-fly slot. Load
 * replaces the owned list from a JSON array and then reloads, from local prefs, the list of planes
 * already marked as seen. Each slot setter checks ownership first, falls back to NullPlaneId (or
 * to BASE_PLANE for CurrentPlane) and writes the result to ProfileMgr.LocalUserProfile, so slots
 * must be set after ownerPlanes is loaded. Purchases go through Client.Request, and the state from
 * GetPlaneState decides whether and how to buy.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using Dravinix;

namespace Dravinix
{
    /// <summary>
    /// Single's game plane basic info
    /// Single's 游戏战机基本信息 : 多个, 即拥有飞机乘员
    /// </summary>
    public class PlaneProfile : JsonProfile, IPlaneProfile
    {
        /// <summary>
        /// 0 marks an empty slot; ReadyForVersusMode and ReadyForActMode treat any id not above 0
        /// as unset.
        /// </summary>
        public const int NullPlaneId = 0; //第一个出击位(Plane1)可以为null

        #region private variable
        /// <summary>
        /// Filled only by Load; ids keep the order received and duplicates are not removed.
        /// </summary>
        private List<int> ownerPlanes = new List<int>(); //拥有的飞机列表
        /// <summary>
        /// Starts at BASE_PLANE (101), while every other slot field starts at 0.
        /// </summary>
        private int currentPlane = BASE_PLANE; //主界面显示的飞机
        private int plane1; //出击战机1
        private int plane2; //出击战机2
        private int plane3; //出击战机3
        private int practicePlane1; //练习模式飞机1
        private int practicePlane2; //练习模式飞机2
        private int practicePlane3; //练习模式飞机3
        private int exercisePlane1; //演练模式飞机1
        private int freeFlyPlane; //自由模式飞机1

        /// <summary>
        /// Fixed id 101, the fallback stored in CurrentPlane when the requested plane is not owned.
        /// </summary>
        public static int BASE_PLANE
        {
            get
            {
                return 101;
            }
        }

        /// <summary>
        /// Returns the live list itself, so a caller that changes it changes every ownership check
        /// here.
        /// </summary>
        public List<int> OwnerPlanes
        {
            get
            {
                return ownerPlanes;
            }
        }

        public int CurrentPlane
        {
            get
            {
                return currentPlane;
            }
            set
            {
                // An unowned id becomes BASE_PLANE. For example, setting 205 while only 101 and
                // 103 are owned stores 101. The stored value is written to LocalUserProfile even
                // if 101 itself is not owned.
                int pId = value;
                if (ContainsPlane(pId) == false) // must BaseFix
                {
                    pId = BASE_PLANE;
                }
                this.currentPlane = pId;
                ProfileMgr.LocalUserProfile.SetCurrentPlane(pId);
            }
        }

        /// <summary>
        /// 上一次获取到的道具
        /// </summary>
        private int lastGotPlane;
        public int LastGotPlane
        {
            get
            {
                return lastGotPlane;
            }
            set
            {
                lastGotPlane = value;
            }
        }

        /// <summary>
        /// Ids already marked as seen through SetOwnPlaneChecked, mirrored in the "LastOwnPlanes"
        /// prefs string.
        /// </summary>
        private List<int> lastOwnPlanes = new List<int>();

        /// <summary>
        /// 将出击战机同步本地
        /// </summary>
        public int Plane1
        {
            get
            {
                return plane1;
            }
            set
            {
                // An unowned id, including 0, is stored as NullPlaneId. The value is written to
                // LocalUserProfile on every set so the local save follows the slot.
                int pId = value;
                if (ContainsPlane(pId) == false) //not check and set 0
                {
                    pId = NullPlaneId;
                }
                this.plane1 = pId;
                ProfileMgr.LocalUserProfile.SetPlane1(pId);
            }
        }

        public int Plane2
        {
            get
            {
                return plane2;
            }
            set
            {
                int pId = value;
                if (ContainsPlane(pId) == false)//not check and set 0
                {
                    pId = NullPlaneId;
                }
                this.plane2 = pId;
                ProfileMgr.LocalUserProfile.SetPlane2(pId);
            }
        }

        public int Plane3
        {
            get
            {
                return plane3;
            }
            set
            {
                int pId = value;
                if (ContainsPlane(pId) == false)//not check and set 0
                {
                    pId = NullPlaneId;
                }
                this.plane3 = pId;
                ProfileMgr.LocalUserProfile.SetPlane3(pId);
            }
        }

        public int PracticePlane1
        {
            get
            {
                return practicePlane1;
            }
            set
            {
                // Practice, exercise and free-fly slots follow the same rule as the sortie slots,
                // each saved through its own LocalUserProfile setter.
                int pId = value;
                if (ContainsPlane(pId) == false)//not check and set 0
                {
                    pId = NullPlaneId;
                }
                this.practicePlane1 = pId;
                ProfileMgr.LocalUserProfile.SetPracticePlane1(pId);
            }
        }

        public int PracticePlane2
        {
            get
            {
                return practicePlane2;
            }
            set
            {
                int pId = value;
                if (ContainsPlane(pId) == false)//not check and set 0
                {
                    pId = NullPlaneId;
                }
                this.practicePlane2 = pId;
                ProfileMgr.LocalUserProfile.SetPracticePlane2(pId);
            }
        }

        public int PracticePlane3
        {
            get
            {
                return practicePlane3;
            }
            set
            {
                int pId = value;
                if (ContainsPlane(pId) == false)//not check and set 0
                {
                    pId = NullPlaneId;
                }
                this.practicePlane3 = pId;
                ProfileMgr.LocalUserProfile.SetPracticePlane3(pId);
            }
        }

        public int ExercisePlane
        {
            get
            {
                return exercisePlane1;
            }
            set
            {
                int pId = value;
                if (ContainsPlane(pId) == false)//not check and set 0
                {
                    pId = NullPlaneId;
                }
                this.exercisePlane1 = pId;
                ProfileMgr.LocalUserProfile.SetExercisePlane1(pId);
            }
        }

        public int FreeFlyPlane
        {
            get
            {
                return freeFlyPlane;
            }
            set
            {
                int pId = value;
                if (ContainsPlane(pId) == false)//not check and set 0
                {
                    pId = NullPlaneId;
                }
                this.freeFlyPlane = pId;
                ProfileMgr.LocalUserProfile.SetFreeFlyPlane(pId);
            }
        }

        #endregion

        public PlaneProfile() { }

        #region 拥有判断

        /// <summary>
        /// 是否拥有飞机
        /// </summary>
        /// <returns></returns>
        public bool HasPlane()
        {
            return ownerPlanes.Count > 0;
        }

        public bool ContainsPlane(int planeId)
        {
            // List.Contains scans ownerPlanes linearly; every slot setter, count and state check
            // goes through it.
            return ownerPlanes.Contains(planeId);
        }

        /// <summary>
        /// 根据星级，获得已经拥有飞机数
        /// </summary>       
        /// <returns></returns>
        public int GetOwnedPlaneCount(PlaneCategory planeCategory)
        {
            int count = 0;
            // Counts the config entries of the given category that are owned. For example, a
            // category listing 101, 102 and 103, with 101 and 103 owned, returns 2. Owned planes
            // outside the category are ignored.
            var plane = CfgDataCollection.GetPlaneEtcInfoCfgData().GetPlaneEtcInfoList(planeCategory);
            for (int i = 0; i < plane.Count; i++)
            {
                int id = plane[i].Id;
                if (ContainsPlane(id))
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// 是否选择了出击飞机
        /// </summary>
        /// <param name="planeId"></param>
        /// <returns></returns>
        public bool IsSelectedPlane(int planeId)
        {
            // The id is compared with CurrentPlane, Plane2 and Plane3; Plane1 is not consulted.
            if (this.CurrentPlane == planeId || this.Plane2 == planeId || this.Plane3 == planeId)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 检查出击飞机的有效性
        /// </summary>
        public void TrimInvalidSelected()
        {
            if (ContainsPlane(this.Plane2) == false)
            {
                // The replacement goes through the Plane2 setter, which checks ownership again. If
                // the config's basic plane is not owned, the slot ends as NullPlaneId.
                this.Plane2 = CfgDataCollection.GetPlaneEtcInfoCfgData().GetBasicPlane();
            }
            if (ContainsPlane(this.Plane3) == false)
            {
                // Same rule for Plane3: an unowned basic plane leaves the slot at 0.
                this.Plane3 = CfgDataCollection.GetPlaneEtcInfoCfgData().GetBasicPlane();
            }
        }

        #endregion

        /// <summary>
        /// 是否可以进入排位
        /// </summary>
        /// <returns></returns>
        public bool ReadyForVersusMode()
        {            
            // All three sortie slots must hold a positive id.
            if (Plane1 > 0 && Plane2 > 0 && Plane3 > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 是否可以进入演练
        /// </summary>
        /// <returns></returns>
        public bool ReadyForActMode()
        {
            // Needs a positive id in the exercise slot.
            if (ExercisePlane > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 获取飞机状态
        /// </summary>
        /// <param name="planeId"></param>
        /// <returns></returns>
        public PlaneState GetPlaneState(int planeId)
        {
            // The checks run in priority order: owned, then unlocked, then open for early
            // purchase, otherwise locked. An owned plane reports Owner even if the config would
            // also call it unlocked.
            if (ContainsPlane(planeId))
            {
                return PlaneState.Owner;
            }

            if (CfgDataCollection.GetPlaneEtcInfoCfgData().IsPlaneUnlocked(planeId))
            {
                return PlaneState.Unlocked;
            }
            if (CfgDataCollection.GetPlaneEtcInfoCfgData().CanAdvanceBuy(planeId))
            {
                return PlaneState.BuyEarly;
            }            

            return PlaneState.Locked;
        }

        #region Profile synchronous

        protected override void Load(string jsonContent)
        {
            // The owned list is rebuilt from scratch, and a top-level value that is not a JSON
            // array leaves it empty. The slot fields are not checked again here.
            ownerPlanes.Clear();
            List<object> list = MiniJSON.Json.Deserialize(jsonContent) as List<object>;
            if (list != null)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    object var = list[i];
                    int planeId = 0;
                    // Each element is tried as an integer first, so "105" or 105 both give 105.
                    // Anything else is converted by CompatibleHelper.PlaneCode2Id, and the result
                    // is kept only if the config reports it as a valid plane.
                    if (int.TryParse(var.ToString(), out planeId) == false)
                    {
                        planeId = Dravinix.CompatibleHelper.PlaneCode2Id(var.ToString());
                    }
                    if (CfgDataCollection.GetPlaneEtcInfoCfgData().IsValidPlane(planeId))
                    {
                        ownerPlanes.Add(planeId);
                    }
                }
            }
            // The seen list is reloaded on every owned-list load, and the achievement refresh is
            // requested with the current frame's Time.deltaTime as its delay argument.
            LoadLastOwnPlanes();

            GameWatchdog.RefreshAchievementDelay(Time.deltaTime);
        }

        #endregion

        #region 购买  
        /// <summary>
        /// 购买(或提前购买)一架飞机
        /// </summary>
        public void PurchaseNormalPlane(int planeId)
        {
            // Only Unlocked (flag 1) and BuyEarly (flag 2) lead to a request. Owner and Locked
            // leave the flag at 0, and nothing is sent. The flag goes to the server and to the
            // follow-up handler.
            PlaneState state = GetPlaneState(planeId);
            int flag = 0;
            switch (state)
            {
                case PlaneState.Unlocked:
                    flag = 1;
                    break;
                case PlaneState.BuyEarly:
                    flag = 2;
                    break;
            }

            if (flag == 1 || flag == 2)
            {
                // The continuation runs on the caller's synchronization context, so this must be
                // called from a thread that has one, and it runs only on a successful reply.
                Client.Request("PurchaseNormalPlane", planeId, flag).ContinueWith(t =>
                {
                    if (t.Result.Success)
                    {
                        HandleAfter_PurchaseNormalPlane(planeId, flag);
                    }
                }, TaskScheduler.FromCurrentSynchronizationContext());
            }
        }        

        /// <summary>
        /// 购买飞机
        /// </summary>
        /// <param name="planeId"></param>
        private void HandleAfter_PurchaseNormalPlane(int planeId, int flag)
        {
            // While the tutorial is running, the hangar guider's OnActiveUIObjClick is invoked
            // before the tip is shown.
            if (MonoSingletonAC<TutorialMgr>.Inst.IsWork)
            {
                MonoSingletonAC<HangarGuider>.Inst.OnActiveUIObjClick();
            }

            // The tip text is the localized "YouGetPlane" template filled with the plane's
            // localized name.
            string tip = LanguageManager.GetValue("YouGetPlane", LocalizeUtils.GetPlaneName(planeId));
            MonoSingleton<TipsMar>.Inst.Create(tip, TipsType.CommonBuy);
            MonoSingleton<Han>.Inst.NotifyNewPlaneParticleReady(planeId);            

            // 如果在购买页面，自动关闭该页面
            AbstractPage w = null;
            // If Hypermarket_Plane_BuyPage is open, it is hidden after a successful buy.
            // ownerPlanes is not changed here and updates on the next Load.
            w = PageMgr.GetPage("Hypermarket_Plane_BuyPage");
            if (w != null && w.Shown == true)
            {
                w.Hide();
            }


            // GA purchase plane event
            GA.GameAnalysis.GA_PurchasePlane(CfgDataCollection.GetPlaneEtcInfoCfgData().GetPlaneEtcInfo(planeId).Price, planeId, flag);
		}

		#endregion

		#region 上次拥有飞机

		/// <summary>
		/// 获取最新一架拥有飞机
		/// </summary>
		/// <returns></returns>
		public int GetLastOwnPlanes()
        {
            // Returns the most recently appended id, or 0 when none is marked. The order follows
            // the saved array and later SetOwnPlaneChecked calls.
            return lastOwnPlanes.Count == 0 ? 0 : lastOwnPlanes[lastOwnPlanes.Count - 1];
        }

        private void LoadLastOwnPlanes()
        {
            lastOwnPlanes.Clear();
            try
            {
                // Reads the JSON array saved by SetOwnPlaneChecked; a missing or empty string
                // leaves the list empty.
                string str = ProfileMgr.LocalUserProfile.Prefs.GetString("LastOwnPlanes");
                if (string.IsNullOrEmpty(str) == false)
                {
                    List<object> datas = MiniJSON.Json.Deserialize(str) as List<object>;
                    foreach (var var in datas)
                    {
                        // MiniJSON returns integer numbers as long, which Convert.ToInt32 narrows.
                        // A value that is not a JSON array, or an item that cannot convert, lands
                        // in the catch, and the ids added before the failure stay in the list.
                        int id = Convert.ToInt32(var);
                        lastOwnPlanes.Add(id);
                    }
                }
            }
            catch (Exception e)
            {
                Debugger.LogError("解析本地存档,上次拥有飞机出错: " + e.StackTrace);
            }
        }

        public void SetOwnPlaneChecked(int planeId)
        {
            // An already marked id returns early, so each id is held once and the prefs string is
            // rewritten only when a new id is added.
            if (lastOwnPlanes.Contains(planeId))
            {
                return;
            }

            lastOwnPlanes.Add(planeId);
            // The whole list is serialized and saved for every new id, so the mark persists across
            // sessions.
            ProfileMgr.LocalUserProfile.Prefs.SetString("LastOwnPlanes", MiniJSON.Json.Serialize(lastOwnPlanes));
        }

        public bool IfOwnPlaneChecked(int planeId)
        {
            // True once SetOwnPlaneChecked has recorded the id in this session or in a save read
            // by LoadLastOwnPlanes.
            return lastOwnPlanes.Contains(planeId);
        }

        #endregion
    }
}
