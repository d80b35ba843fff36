/*
 * Holds the bindable view data for a newbie reward panel: one item type per task row, and a page
 * model with tag, page and item lists plus progress, hint and end-time fields. Each row's public
 * properties read and write private Property wrappers, while the plain fields mRewardTaskState,
 * mMissionId, mPage and rewardId decide what the row's click and long-press handlers do. Click
 * claims a reward or jumps to a page through ProfileMgr.NewbieRecord and PageHepler. Long-press
 * shows or hides a reward bubble.
 */
using GameFramework;
using UIBinding;
using Dravinix;
using XLua;

namespace VelviVo {
	/// <summary>
	/// XLua attributes: LuaCallCSharp exposes this row type to Lua, and Hotfix lets its methods be
	/// patched from Lua.
	/// </summary>
	[LuaCallCSharp]
	[Hotfix]
	public class NewPlayerHappyItem : ItemContext {

		/// <summary>
		/// Each public property below reads and writes its value through GetValue and SetValue on
		/// one of these wrappers instead of storing it directly.
		/// </summary>
		private readonly Property<string> _privateItemIconProperty = new Property<string>();
		private readonly Property<string> _privateItemNumProperty = new Property<string>();
		private readonly Property<string> _privateMissionNameProperty = new Property<string>();
		private readonly Property<string> _privateMissionInfoProperty = new Property<string>();
		private readonly Property<string> _privateCompleteNumProperty = new Property<string>();
		private readonly Property<string> _privateBtnImageChangeProperty = new Property<string>();
		private readonly Property<string> _privateBtnTextProperty = new Property<string>();
		private readonly Vector3Property _privateImageScaleProperty = new Vector3Property();
		private readonly Vector3Property _privateImageRotationProperty = new Vector3Property();
		private readonly BoolProperty _privateCanReceiveProperty = new BoolProperty();

		/// <summary>
		/// Plain fields, not wrapped like the properties above; only Click and OnLongPress read
		/// them.
		/// </summary>
		public RewardTaskState mRewardTaskState;
		public int mMissionId;
		public int mPage;
		public string rewardId;

		//图标
		public string ItemIcon {
			get {
				return _privateItemIconProperty.GetValue();
			}
			set {
				_privateItemIconProperty.SetValue(value);
			}
		}

		//道具数量
		public string ItemNum {
			get {
				return _privateItemNumProperty.GetValue();
			}
			set {
				_privateItemNumProperty.SetValue(value);
			}
		}

		//任务名
		public string MissionName {
			get {
				return _privateMissionNameProperty.GetValue();
			}
			set {
				_privateMissionNameProperty.SetValue(value);
			}
		}

		//任务信息
		public string MissionInfo {
			get {
				return _privateMissionInfoProperty.GetValue();
			}
			set {
				_privateMissionInfoProperty.SetValue(value);
			}
		}

		//完成人数
		public string CompleteNum {
			get {
				return _privateCompleteNumProperty.GetValue();
			}
			set {
				_privateCompleteNumProperty.SetValue(value);
			}
		}

		//按钮图片切换
		public string BtnImageChange {
			get {
				return _privateBtnImageChangeProperty.GetValue();
			}
			set {
				_privateBtnImageChangeProperty.SetValue(value);
			}
		}

		//按钮文字
		public string BtnText {
			get {
				return _privateBtnTextProperty.GetValue();
			}
			set {
				_privateBtnTextProperty.SetValue(value);
			}
		}

		//图片缩放值
		public UnityEngine.Vector3 ImageScale {
			get {
				return _privateImageScaleProperty.GetValue();
			}
			set {
				 _privateImageScaleProperty.SetValue(value);
			}
		}

		//图片旋转值
		public UnityEngine.Vector3 ImageRotation {
			get {
				return _privateImageRotationProperty.GetValue();
			}
			set {
				_privateImageRotationProperty.SetValue(value);
			}
		}

		//能否领取
		public bool CanReceive {
			get {
				return _privateCanReceiveProperty.GetValue();
			}
			set {
				_privateCanReceiveProperty.SetValue(value);
			}
		}


		/// <summary>
		/// When the state is CanReceive, the mission's reward is claimed through NewbieRecord. When
		/// the state is InProgress and the event is not out of date, the player is sent to mPage.
		/// Any other state does nothing. For example, an InProgress row with mPage 0 does nothing,
		/// because page 0 is skipped.
		/// </summary>
		public override void Click() {

			if (mRewardTaskState == RewardTaskState.CanReceive) {
				ProfileMgr.NewbieRecord.ReceiveNewbieTaskReward(mMissionId);
			} else if (mRewardTaskState == RewardTaskState.InProgress && !ProfileMgr.NewbieRecord.IsOutOfDate()) {
				// The redirect is the only statement under this if.
				if(mPage != 0)
				PageHepler.RedircetToPage(mPage);
			}
		}

		/// <summary>
		/// If param is empty, nothing happens.
		/// </summary>
		public void OnLongPress(object[] param) {
			if (param.Length > 0) {
				// param[0] must hold a boxed int, or this unboxing cast throws.
				int mType = (int)param[0];
				// Type 1 shows the LuckyRewardBubble for this row's rewardId; any other number
				// hides that bubble.
				if (mType == 1) {
					MonoSingletonAC<BubbleManager>.Inst.Show("LuckyRewardBubble", BubbleDirection.Auto, PageParam.Hash("rewardId", rewardId));
				} else {
					MonoSingletonAC<BubbleManager>.Inst.Hide("LuckyRewardBubble");
				}
			}
		}
	}

	/// <summary>
	/// Page model for the newbie panel; like the row type, it is exposed to Lua and can be
	/// hotfixed.
	/// </summary>
	[LuaCallCSharp]
	[Hotfix]
	public class NewbieModel : AbstractMode {

		/// <summary>
		/// The three lists are readonly and have getter-only properties, so callers change their
		/// contents and never replace the lists themselves.
		/// </summary>
		private readonly Collection<HappyBtn> _privateLeftBtnList = new Collection<HappyBtn>();
		private readonly Collection<HappyBottomItem> _privateBottomItemList = new Collection<HappyBottomItem>();
		private readonly Collection<NewPlayerHappyItem> _privateItemList = new Collection<NewPlayerHappyItem>();
		private readonly Property<string> _privateInfoProperty = new Property<string>();
		private readonly FloatProperty _privatePrograssNumProperty = new FloatProperty();
		private readonly Property<string> _privatePrograssTextProperty = new Property<string>();
		private readonly Property<string> _privateTimeInfoProperty = new Property<string>();
		private readonly BoolProperty _privateIsTimeOutProperty = new BoolProperty();

		//左侧Tag标签列表
		public Collection<HappyBtn> LeftBtnList {
			get {
				return _privateLeftBtnList;
			}
		}

		//底部Page分页列表
		public Collection<HappyBottomItem> BottomItemList {
			get {
				return _privateBottomItemList;
			}
		}

		//图片列表
		public Collection<NewPlayerHappyItem> ItemList {
			get {
				return _privateItemList;
			}
		}


		//提示
		public string Info {
			get {
				return _privateInfoProperty.GetValue();
			}
			set {
				_privateInfoProperty.SetValue(value);
			}
		}

		//进度条数字
		public float PrograssNum {
			get {
				return _privatePrograssNumProperty.GetValue();
			}
			set {
				_privatePrograssNumProperty.SetValue(value);
			}
		}

		//进度条文字
		public string PrograssText {
			get {
				return _privatePrograssTextProperty.GetValue();
			}
			set {
				_privatePrograssTextProperty.SetValue(value);
			}
		}

		//结束时间
		public string TimeInfo {
			get {
				return _privateTimeInfoProperty.GetValue();
			}
			set {
				_privateTimeInfoProperty.SetValue(value);
			}
		}

		//是否已结束
		public bool IsTimeOut {
			get {
				return _privateIsTimeOutProperty.GetValue();
			}
			set {
				_privateIsTimeOutProperty.SetValue(value);
			}
		}

		/// <summary>
		/// Closing is handed to the base class's OnTapClose.
		/// </summary>
		public void CloseBtn() {
			OnTapClose();
		}

		/// <summary>
		/// The page is passed to AbstractMode; no state of its own is set up here.
		/// </summary>
		public NewbieModel(NewbiePage pNewbiePage) : base(pNewbiePage) {

		}
	}
}
