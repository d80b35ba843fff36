/*
 * Holds gameplay tuning values for AI behaviour, horizontal-roll and flip-flop moves, spawn radii
 * and input, each as a private field with a compiled default behind a read-only getter. LoadConfig
 * hands the instance to SetData, which parses the "etcParam" text as XML. SetData then writes each
 * root element's value into the matching private field through reflection. Fields with no element
 * keep their defaults, and because the getters only read, values change only through SetData.
 * DataTest logs every public property so a load can be checked.
 */
using System.Xml.Linq;
using MyDebug;
using System.Reflection;
using System.Globalization;
using UnityEngine;
using Debug = MyDebug.Debug;
/// <summary>
/// The field names are the config keys. Renaming a field detaches it from its element, which then
/// only logs "did not config", and the field keeps its default.
/// </summary>
public class EtcParam : DataMgrSingleton<EtcParam>{
	private bool _pvpRobotOnly = false;
	public bool pvpRobotOnly{
		get{
			return _pvpRobotOnly;
		}
	}

	private bool _synPlayerSmoke = true;
	public bool synPlayerSmoke{
		get{
			return _synPlayerSmoke;
		}
	}

	private int _robotFixedRotateThreshold = 16;
	public int robotFixedRotateThreshold{
		get
		{
			return _robotFixedRotateThreshold;
		}
	}

	private int _aiRhombusEdge = 400;//机器人规避角菱形范围
	public int aiRhombusEdge{
		get
		{
			return _aiRhombusEdge;
		}
	}

	private float _aiAvoidTerrainHeightStateSustain = 2f;//海拔状态持续时间
	public float aiAvoidTerrainHeightStateSustain{
		get
		{
			return _aiAvoidTerrainHeightStateSustain;
		}
	}

	private float _aiAvoidOutRangeSustain = 6f;//边界状态持续时间
	public float aiAvoidOutRangeSustain{
		get
		{	
			return _aiAvoidOutRangeSustain;
		}
	}

	private float _aiAwareRange = 2400f;//感知范围
	public float aiAwareRange{
		get{
			return _aiAwareRange;
		}
	}

	private float _aiNearRange = 700f;//纠缠范围
	public float aiNearRange{
		get{
			return _aiNearRange;
		}
	}

	private float _aiLimitY = 3000f;
	public float aiLimitY{
		get{
			return _aiLimitY;
		}
	}

	private float _aiLimitRangeXZ = 8000f;
	public float aiLimitRangeXZ{
		get{
			return _aiLimitRangeXZ;
		}
	}

	private float _horizMaxSpeedInHorizRoll = 60f;
	public float horizMaxSpeedInHorizRoll{
		get
		{
			return _horizMaxSpeedInHorizRoll;
		}
	}

	private float _horizStep1Time = 1.6f;
	public float horizStep1Time{
		get
		{
			return _horizStep1Time;
		}
	}

	private float _horizStep2Time = 0.4f;
	public float horizStep2Time{
		get
		{
			return _horizStep2Time;
		}
	}

	private float _horizStep3Time = 2f;
	public float horizStep3Time{
		get
		{
			return _horizStep3Time;
		}
	}

	private float _horizStep1EndX = 21f;
	public float horizStep1EndX{
		get
		{
			return _horizStep1EndX;
		}
	}

	private float _horizStep1EndZ = 16f;
	public float horizStep1EndZ{
		get
		{
			return _horizStep1EndZ;
		}
	}

	private float _horizCameraRotY = 7f;
	public float horizCameraRotY{
		get{
			return _horizCameraRotY;
		}
	}

	/// <summary>
	/// String values are taken as the element's full text, so any whitespace or line breaks inside
	/// the element become part of the value.
	/// </summary>
	private string _horizRollHorizSpeedEaseType = "easeInQuad";
	public string horizRollHorizSpeedEaseType{
		get{ 
			return _horizRollHorizSpeedEaseType;
		}
	}

	private float _planeSpeedDisplayScale = 7.2f;
	public float planeSpeedDisplayScale{
		get{
			return _planeSpeedDisplayScale;
		}
	}
	
	private float _horizonFullSpeedFormulaP1 = 0.6f;
	public float horizonFullSpeedFormulaP1{
		get{
			return _horizonFullSpeedFormulaP1;
		}
	}

	private float _horizonFullSpeedFormulaP2 = 0.005f;
	public float horizonFullSpeedFormulaP2{
		get{
			return _horizonFullSpeedFormulaP2;
		}
	}

	private float _flipFlopStep1Time = 0.6f;
	public float flipFlopStep1Time{
		get
		{
			return _flipFlopStep1Time;
		}
	}

	private float _flipFlopStep2Time = 0.6f;
	public float flipFlopStep2Time{
		get
		{
			return _flipFlopStep2Time;
		}
	}

	private float _flipFlopStep3Time = 1.6f;
	public float flipFlopStep3Time{
		get
		{
			return _flipFlopStep3Time;
		}
	}

	private float _flipFlopStep5Time = 1.4f;
	public float flipFlopStep5Time{
		get
		{
			return _flipFlopStep5Time;
		}
	}

	private bool _disFlipFlopDir = true;
	public bool disFlipFlopDir{
		get{
			return _disFlipFlopDir;
		}
	}

	private bool _defaultFlipFlopDir = true;
	public bool defaultFlipFlopDir{
		get{
			return _defaultFlipFlopDir;
		}
	}

	private float _playerBirthPointY = 1500f;
	public float playerBirthPointY{
		get{
			return _playerBirthPointY;
		}
	}

	private float _pvpBirthMinR = 3300f;
	public float pvpBirthMinR{
		get{
			return _pvpBirthMinR;
		}
	}

	private float _pvpBirthMaxR = 3500f;
	public float pvpBirthMaxR{
		get{
			return _pvpBirthMaxR;
		}
	}

	private float _pvpBirthLimitDis = 3300f;
	public float pvpBirthLimitDis{
		get{
			return _pvpBirthLimitDis;
		}
	}

	private bool _displayMissileBtnColorStatus = true;
	public bool displayMissileBtnColorStatus{
		get{
			return _displayMissileBtnColorStatus;
		}
	}

	/// <summary>
	/// A config value for this field may be written "(0.02,0.02,0.02)" or "0.02,0.02,0.02"; SetData
	/// strips the parentheses before splitting.
	/// </summary>
	private Vector3 _inputClampThreshold = new Vector3(0.02f, 0.02f, 0.02f);
	public Vector3 inputClampThreshold{
		get{
			return _inputClampThreshold;
		}
	}

	private bool _specifyEnterAnimInPvp = true;
	public bool specifyEnterAnimInPvp{
		get{
			return _specifyEnterAnimInPvp;
		}
	}

	private string _specifyAnimIdxsInPvp = "3";
	public string specifyAnimIdxsInPvp{
		get{
			return _specifyAnimIdxsInPvp;
		}
	}

	private float _aiScoreHpRatio = 0.25f;
	public float aiScoreHpRatio{
		get{
			return _aiScoreHpRatio;
		}
	}

	/// <summary>
	/// These fields start with an uppercase letter after the underscore, and GetField matches
	/// case-sensitively, so their elements must be written as, for example, "CritBasicDis".
	/// </summary>
	private float _CritBasicDis = 1000f;
	private float _CritAddDis = 1000f;
	private float _CritMaxDis = 1500f;
	private float _AgilityAddSpeedParam = 0.5f;
	private float _MaxSpeedParam = 2f;
	private float _MinSpeedParam1 = 60f;
	private float _MinSpeedParam2 = 3600f;
	private float _GravitySpeedParam = 0.2f;
	public float CritBasicDis{
		get{
			return _CritBasicDis;
		}
	}
	
	public float CritAddDis{
		get{
			return _CritAddDis;
		}
	}
	
	public float CritMaxDis{
		get{
			return _CritMaxDis;
		}
	}
	
	public float AgilityAddSpeedParam{
		get{
			return _AgilityAddSpeedParam;
		}
	}
	
	public float MaxSpeedParam{
		get{
			return _MaxSpeedParam;
		}
	}
	
	public float MinSpeedParam1{
		get{
			return _MinSpeedParam1;
		}
	}
	
	public float MinSpeedParam2{
		get{
			return _MinSpeedParam2;
		}
	}

	public float GravitySpeedParam{
		get{
			return _GravitySpeedParam;
		}
	}

	/// <summary>
	/// Passing this lets the static SetData write into the current instance's fields rather than
	/// into a new object.
	/// </summary>
	protected override void LoadConfig(){
		SetData(this);
	}
	
	/// <summary>
	/// Each root child names a field once an underscore is prepended: element "aiAwareRange" sets
	/// "_aiAwareRange". The "type" attribute picks the parser and must match the field's declared
	/// type, or SetValue throws. A missing "type" attribute throws and stops the load partway,
	/// leaving later fields at their defaults.
	/// </summary>
	private static void SetData(EtcParam tempInst)
	{
		string textAsset = ConfigDataHelper.ReadFileContent("etcParam");
		// Malformed XML throws here before any field is touched, so all defaults stay in place.
		XDocument doc = XDocument.Parse(textAsset);
		System.Type type = typeof(EtcParam);
		// Only direct children of the root are read. Value joins the text of all nested
		// descendants of an element into one string.
		foreach (var group in doc.Root.Elements()) {
			string value = group.Value;
			// An element named aiNearRange becomes "_aiNearRange", which is then looked up as an
			// instance field.
			string fieldName = '_'+group.Name.ToString();
			string valueType = group.Attribute("type").Value;
			FieldInfo propertyInfo = type.GetField(fieldName,BindingFlags.NonPublic | BindingFlags.Instance |  BindingFlags.Public);
			if(propertyInfo!=null){
				switch(valueType) {
				case "int":
					// int.Parse here and bool.Parse below take no culture argument. bool.Parse
					// accepts "true" or "false" in any letter case, with surrounding whitespace.
					propertyInfo.SetValue(tempInst,int.Parse(value));
					break;
				case "float":
					// The invariant culture reads '.' as the decimal separator on every device;
					// under a German locale a plain float.Parse would read "2.5" as 25.
					propertyInfo.SetValue(tempInst,float.Parse(value, CultureInfo.InvariantCulture));
					break;
				case "string":
					propertyInfo.SetValue(tempInst,value);
					break;
				case "bool":
					propertyInfo.SetValue(tempInst,bool.Parse(value));
					break;
				case "Vector3":
					// An empty element makes value[0] throw and ends the load. Trim removes only
					// leading and trailing parentheses, so "(1,2,3)" becomes "1,2,3".
					if(value[0] == '('){
						value = value.Trim(new char[]{'(',')'});
					}
					string[] split = value.Split(',');
					// Fewer than three comma parts throws IndexOutOfRangeException, and extra
					// parts are ignored. Spaces around each number are accepted by float.Parse.
					Vector3 vector = new Vector3(float.Parse(split[0], CultureInfo.InvariantCulture), float.Parse(split[1], CultureInfo.InvariantCulture), float.Parse(split[2], CultureInfo.InvariantCulture));
					propertyInfo.SetValue(tempInst, vector);
					break;
				default:
					// An unknown type name only logs; the field keeps its default and the loop
					// goes on to the next element.
					Debug.LogError(valueType+" invalid type");
					break;
				}
			}
			else{
				// Elements with no matching field are logged and skipped, so stray keys do not
				// stop the load.
				Debug.LogError(fieldName+" did not config");
			}
		}
	}
	
	/// <summary>
	/// GetProperties returns every public property, including any inherited from the base class,
	/// and each value is turned into text by string concatenation.
	/// </summary>
	public void DataTest(){
		System.Type type = typeof(EtcParam);
		PropertyInfo[] properties = type.GetProperties();
		foreach(PropertyInfo propertyInfo in properties){
			Debug.Log(propertyInfo.Name+"  value:" + propertyInfo.GetValue(this, null));
		}
	}
}
