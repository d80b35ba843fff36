/*
 * Holds game-wide settings for fake bullets, wave and banner timing, missiles, camera clip planes,
 * sky offsets, chat, teams, ads and seasons, each a private field with a compiled default behind a
 * read-only getter. LoadConfig passes the instance to SetData, which parses the "gameEtc" text as
 * XML. SetData copies each root element's value into the field named by an underscore plus the
 * element name, converting it by the element's "type" attribute. Fields with no element keep their
 * defaults, and DataTest logs all public properties to check the result.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Xml.Linq;
using MyDebug;
using UnityEngine;
using Debug = MyDebug.Debug;

public class GameEtcCfgMgr : DataMgrSingleton<GameEtcCfgMgr>
{
	/// <summary>
	/// Every field here is a config key. The element name must equal the field name without its
	/// underscore, letter case included, because GetField matches case-sensitively.
	/// </summary>
	private bool _DisplayFakeBullet = true;
	private int _FakeBulletCnt = 50;
	private int _FakeBulletSpeed = 1000;
	private float _FakeBulletMinItv = 0.2f;
	private float _FakeBulletMaxItv = 0.5f;
	private int _FakeBulletRandomArea = 500;
	private int _FakeBulletRange = 6000;
	private float _CannonBatteryBulletSpeed = 800f;
	private bool _DisplayGrayscale = true;
	private float _ShowGameModeDelay = 3f;
	private float _FirstWaveWaitTime = 2f;
	private float _WaveFixedWaitTime = 0.75f;
	private float _WaveStartDelayTime = 1.75f;
	/// <summary>
	/// The Fadein, Fadeout and Sustain triples are independent values; SetData sets each from its
	/// own element and does not check them against one another.
	/// </summary>
	private float _TimeInfoFadein = 0.4f;
	private float _TimeInfoFadeout = 0.25f;
	private float _TimeInfoSustain = 1f;
	private float _TimeRewardFadein = 0.15f;
	private float _TimeRewardFadeout = 0.15f;
	private float _TimeRewardSustain = 1f;
	private float _TimeTaskFadein = 0.25f;
	private float _TimeTaskFadeout = 0.25f;
	private float _TimeTaskSustain = 5f;
	private float _MissileRotateMinTime = 0.1f;
	private float _MissileRotateMaxTime = 0.5f;
	private float _MissileFormulaParamX = 0f;
	private float _MissileFormulaParamY = 2500f;
	private bool _Ac = true;
	private float _M2mTriggerSqrDis = 400f;
	private float _PvpMissileLockDisScale = 1.2f;
	private float _PlayerPlaneMaxSpeedRatio = 540f;
	private float _PlayerPlaneMinSpeedRatio = 540f;
	private float _EnterAnimCameraNCP =2f;
	private float _DfmCameraNCP_Android = 5f;
	private float _DfmCameraNCP_iOS = 2f;///最小可见距离，太小了会让近处的物体不可见，必须合理设置，调试近处烟雾用
	private int _SkyOffset_HD = 100;
	private int _SkyOffset_HL = 0;
	private int _SkyOffset_HM = 0;
	private int _SkyOffset_HY = 100;///海岩峡谷
	private int _SkyOffset_HG = 100;///火谷山
	private int _SkyOffset_XS = 0;
	private bool _SeparateChineseVersion = false;
	private int _SkyOffset = 300;
	private float _GlobalChatInterval = 4f;
	private float _WWWTimeOut = 60f;
	private bool _DisconnectInBattle = false;
	/// <summary>
	/// 28800 seconds is 8 hours.
	/// </summary>
	private int _ServerTimezoneOffsetSeconds = 28800;
	private int _SharePlaneReward = 3;
	private int _MaxTeamMembers = 20;
	private int _GlobalChatMaxCount = 108;
	private int _CreateTeamGold = 200;
	private int _UpgradeTeamGold = 5000;
	private int _AutoPopADLevel = 3;
	/// <summary>
	/// 1800 seconds is 30 minutes.
	/// </summary>
	private int _AutoPopIntervalSeconds = 1800;
	private int _OpenAvatarNum = 44;
	private int _MinReputation = 60;
	private bool _BOVisible = true;
	private int _TotalMedalVisiblePoint = 4000;
	private int _NewSeasonReward = 20;
	/// <summary>
	/// Comma-separated lists are stored as one raw string; SetData does not split or count the
	/// entries.
	/// </summary>
	private string _TeamSeasonReward = "1500,800,500,200,100,50";
	private string _PlayerSeasonReward = "300,200,150,120,80,60,40,20";
	private float _StorePushPlaneOpen = 172800f;
	private float _StorePushPlaneSustain = 259200f;
	/// <summary>
	/// The getters only read, so after loading the values change only through SetData.
	/// </summary>
	public bool DisplayFakeBullet {
		get {
			return this._DisplayFakeBullet;
		}
	}

	public int FakeBulletCnt {
		get {
			return this._FakeBulletCnt;
		}
	}

	public int FakeBulletSpeed {
		get {
			return this._FakeBulletSpeed;
		}
	}

	public float FakeBulletMinItv {
		get {
			return this._FakeBulletMinItv;
		}
	}

	public float FakeBulletMaxItv {
		get {
			return this._FakeBulletMaxItv;
		}
	}

	public int FakeBulletRandomArea {
		get {
			return this._FakeBulletRandomArea;
		}
	}

	public int FakeBulletRange {
		get {
			return this._FakeBulletRange;
		}
	}

	public float CannonBatteryBulletSpeed {
		get {
			return this._CannonBatteryBulletSpeed;
		}
	}

	public bool DisplayGrayscale {
		get {
			return this._DisplayGrayscale;
		}
	}

	public float ShowGameModeDelay {
		get {
			return this._ShowGameModeDelay;
		}
	}

	public float FirstWaveWaitTime {
		get {
			return this._FirstWaveWaitTime;
		}
	}

	public float WaveFixedWaitTime {
		get {
			return this._WaveFixedWaitTime;
		}
	}

	public float WaveStartDelayTime {
		get {
			return this._WaveStartDelayTime;
		}
	}

	public float TimeInfoFadein {
		get {
			return this._TimeInfoFadein;
		}
	}

	public float TimeInfoFadeout {
		get {
			return this._TimeInfoFadeout;
		}
	}

	public float TimeInfoSustain {
		get {
			return this._TimeInfoSustain;
		}
	}

	public float TimeRewardFadein {
		get {
			return this._TimeRewardFadein;
		}
	}

	public float TimeRewardFadeout {
		get {
			return this._TimeRewardFadeout;
		}
	}

	public float TimeRewardSustain {
		get {
			return this._TimeRewardSustain;
		}
	}

	public float TimeTaskFadein {
		get {
			return this._TimeTaskFadein;
		}
	}

	public float TimeTaskFadeout {
		get {
			return this._TimeTaskFadeout;
		}
	}

	public float TimeTaskSustain {
		get {
			return this._TimeTaskSustain;
		}
	}

	public float MissileRotateMinTime {
		get {
			return this._MissileRotateMinTime;
		}
	}

	public float MissileRotateMaxTime {
		get {
			return this._MissileRotateMaxTime;
		}
	}

	public float MissileFormulaParamX {
		get {
			return this._MissileFormulaParamX;
		}
	}

	public float MissileFormulaParamY {
		get {
			return this._MissileFormulaParamY;
		}
	}

	public bool Ac {
		get {
			return this._Ac;
		}
	}

	public float M2mTriggerSqrDis {
		get {
			return this._M2mTriggerSqrDis;
		}
	}

	public float PvpMissileLockDisScale {
		get {
			return this._PvpMissileLockDisScale;
		}
	}

	public float PlayerPlaneMaxSpeedRatio {
		get {
			return this._PlayerPlaneMaxSpeedRatio;
		}
	}

	public float PlayerPlaneMinSpeedRatio {
		get {
			return this._PlayerPlaneMinSpeedRatio;
		}
	}

	public float EnterAnimCameraNCP {
		get {
			return this._EnterAnimCameraNCP;
		}
	}

	public float DfmCameraNCP_Android {
		get {
			return this._DfmCameraNCP_Android;
		}
	}

	public float DfmCameraNCP_iOS {
		get {
			return this._DfmCameraNCP_iOS;
		}
	}

	public int SkyOffset_HD {
		get {
			return this._SkyOffset_HD;
		}
	}

	public int SkyOffset_HL {
		get {
			return this._SkyOffset_HL;
		}
	}

	public int SkyOffset_HM {
		get {
			return this._SkyOffset_HM;
		}
	}

	public int SkyOffset_HY {
		get {
			return this._SkyOffset_HY;
		}
	}

	public int SkyOffset_HG {
		get {
			return this._SkyOffset_HG;
		}
	}

	public int SkyOffset_XS {
		get {
			return this._SkyOffset_XS;
		}
	}

	public int SkyOffset {
		get {
			return this._SkyOffset;
		}
	}

	public float GlobalChatInterval {
		get {
			return this._GlobalChatInterval;
		}
	}

	public float WWWTimeOut {
		get {
			return this._WWWTimeOut;
		}
	}

	public int ServerTimezoneOffsetSeconds {
		get {
			return this._ServerTimezoneOffsetSeconds;
		}
	}

	public int SharePlaneReward {
		get {
			return this._SharePlaneReward;
		}
	}

	public int MaxTeamMembers {
		get {
			return this._MaxTeamMembers;
		}
	}

	public int GlobalChatMaxCount {
		get {
			return this._GlobalChatMaxCount;
		}
	}

	public int CreateTeamGold {
		get {
			return this._CreateTeamGold;
		}
	}

	public int UpgradeTeamGold {
		get {
			return this._UpgradeTeamGold;
		}
	}

	public int AutoPopADLevel {
		get {
			return this._AutoPopADLevel;
		}
	}

	public int AutoPopIntervalSeconds {
		get {
			return this._AutoPopIntervalSeconds;
		}
	}

	public int OpenAvatarNum {
		get {
			return this._OpenAvatarNum;
		}
	}

	public bool SeparateChineseVersion {
		get {
			return this._SeparateChineseVersion;
		}
	}

	public int MinReputation {
		get {
			return this._MinReputation;
		}
	}

	public bool BOVisible {
		get {
			return this._BOVisible;
		}
	}

	public bool DisconnectInBattle {
		get {
			return this._DisconnectInBattle;
		}
	}

	public int TotalMedalVisiblePoint {
		get {
			return this._TotalMedalVisiblePoint;
		}
	}

	public int NewSeasonReward {
		get {
			return this._NewSeasonReward;
		}
	}

	public string TeamSeasonReward {
		get {
			return this._TeamSeasonReward;
		}
	}

	public string PlayerSeasonReward {
		get {
			return this._PlayerSeasonReward;
		}
	}

	public float StorePushPlaneOpen {
		get {
			return this._StorePushPlaneOpen;
		}
	}

	public float StorePushPlaneSustain {
		get {
			return this._StorePushPlaneSustain;
		}
	}

	/// <summary>
	/// Passing this makes the static SetData fill the current instance rather than a new object.
	/// </summary>
	protected override void LoadConfig()
	{
		GameEtcCfgMgr.SetData(this);
	}

	private static void SetData(GameEtcCfgMgr tempInst)
	{
		// Malformed XML makes XDocument.Parse throw before any field is written, leaving every
		// default in place.
		string content = ConfigDataHelper.ReadFileContent("gameEtc");
		XDocument xDocument = XDocument.Parse(content);
		Type cfgType = typeof(GameEtcCfgMgr);
		// Elements are applied in document order; if two elements name the same field, the later
		// one wins.
		foreach (XElement element in xDocument.Root.Elements())
		{
			// Value concatenates the text of all descendants, so nested child elements are
			// flattened into one string.
			string rawValue = element.Value;
			// An element named FakeBulletCnt gives "_FakeBulletCnt".
			string name = "_" + element.Name.ToString();
			// An element with no "type" attribute makes Attribute return null, so .Value throws
			// NullReferenceException and the remaining elements are never read.
			string valueType = element.Attribute("type").Value;
			// Instance restricts the search to instance fields, and NonPublic lets it find the
			// private fields.
			FieldInfo field = cfgType.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
			if (field != null)
			{
				// The type name is compared as plain, case-sensitive text, so "Int" or "Float"
				// falls through to the default branch.
				switch (valueType)
				{
				case "int":
					// Non-numeric text throws FormatException and stops the load. float.Parse
					// below always reads '.' as the decimal separator.
					field.SetValue(tempInst, int.Parse(rawValue));
					break;
				case "float":
					field.SetValue(tempInst, float.Parse(rawValue, CultureInfo.InvariantCulture));
					break;
				case "string":
					// String values take the element's whole text, including any whitespace inside
					// the element.
					field.SetValue(tempInst, rawValue);
					break;
				case "bool":
					// bool.Parse accepts "true" or "false" in any case and ignores surrounding
					// whitespace. It throws on anything else, such as "1".
					field.SetValue(tempInst, bool.Parse(rawValue));
					break;
				case "Vector3":
					// An empty value throws here. Only the outer parentheses are removed, so
					// "(1.5,0,2)" becomes "1.5,0,2".
					if (rawValue[0] == '(')
					{
						rawValue = rawValue.Trim(new char[] { '(', ')' });
					}
					string[] parts = rawValue.Split(',');
					// Fewer than three parts throws IndexOutOfRangeException and stops the load,
					// while parts beyond the third are ignored.
					Vector3 vector = new Vector3(float.Parse(parts[0], CultureInfo.InvariantCulture), float.Parse(parts[1], CultureInfo.InvariantCulture), float.Parse(parts[2], CultureInfo.InvariantCulture));
					field.SetValue(tempInst, vector);
					break;
				default:
					// An unrecognised type only logs; the field keeps its default and later
					// elements are still applied.
					Debug.LogError(valueType + " invalid type");
					break;
				}
			}
			else
			{
				// When no field matches, the element is logged and skipped without stopping the
				// load.
				Debug.LogError(name + " did not config");
			}
		}
	}

	public void DataTest()
	{
		// GetProperties returns the public properties, including any inherited from the base
		// class, and each is read through its getter.
		Type typeFromHandle = typeof(GameEtcCfgMgr);
		PropertyInfo[] properties = typeFromHandle.GetProperties();
		for (int i = 0; i < properties.Length; i++)
		{
			PropertyInfo propertyInfo = properties[i];
			// Values are converted to text by string concatenation, so a null string property
			// prints as empty.
			Debug.Log(propertyInfo.Name + "  value:" + propertyInfo.GetValue(this, null));
		}
	}
}
