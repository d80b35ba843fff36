using UnityEngine;
using System;
using System.IO;
using MyDebug;
using System.Text;
using System.Reflection;
using GameFramework;
#if UNITY_IPHONE
using UnityEngine.iOS;
#endif
#if UNITY_EDITOR
using UnityEditor;
#endif

public class LogManager : MonoSingleton<LogManager>
{
	StreamWriter sw;
	bool logOn;
	StreamWriter SW {
		get {
			if (sw == null) {
				var path = "Log" + DateTime.Now.ToString ("yyyy-MM-dd") + ".log";
				sw = File.AppendText (Path.Combine (Application.persistentDataPath, path));
			}
			return sw;
		}
	}

	public bool LogOn {
		get {
			return logOn;
		}
	}

	//MyDebug Log Level To Adjust Print
	void Init ()
	{
		if (MyDebug.Debug.isDebugBuild) { //release ver defaults to off
			logOn = PlayerPrefs.GetInt ("LogOn", 1) == 1 ? true : false;
		} else {
			logOn = PlayerPrefs.GetInt ("LogOn", 0) == 1 ? true : false;
		}

		if (logOn) {
			MyDebug.Debug.logLevel = LogLevel.Warning;
		} else {
			MyDebug.Debug.logLevel = LogLevel.Off;
		}
	}

	void Awake ()
	{
		Init ();
		if (logOn) {
		}
	}

	private float old_y;
	private float new_y;
	private float d_y;

	private float threshold_y = 2f;
	private int shakeCount;

	void Start ()
	{
		if (logOn) {
			var cfg = Resources.Load ("ScriptableObjects/GameConfig/GameConfig", typeof(GameConfig)) as GameConfig;
			var sys = new SystemInfo ();
			var props = sys.GetType ().GetProperties ();

			var sb = new StringBuilder ();
			foreach (var prop in props) {
				sb.AppendFormat ("{0,-50}", prop.Name);
				sb.Append ("\t");
				sb.AppendFormat ("{0,-50}", prop.GetValue (sys, null));
				sb.Append ("\n");
			}
			sb.AppendFormat ("{0,-50}", "qualitySetting");
			sb.Append ("\t");
			sb.AppendFormat ("{0,-50}", QualitySettings.names [QualitySettings.GetQualityLevel ()]);
			sb.Append ("\n");
			sb.AppendFormat ("{0,-50}", "systemLanguage");
			sb.Append ("\t");
			sb.AppendFormat ("{0,-50}", Application.systemLanguage);
			sb.Append ("\n");
			sb.AppendFormat ("{0,-50}", "applicationLanguage");
			sb.Append ("\t");
			sb.AppendFormat ("{0,-50}", LanguageManager.inst.Language);
			sb.Append ("\n");
			sb.AppendFormat ("{0,-50}", "userId");
			sb.Append ("\t");
			sb.AppendFormat ("{0,-50}", Identifys.UserId);
			sb.Append ("\n");
			sb.AppendFormat ("{0,-50}", "installId");
			sb.Append ("\t");
			sb.AppendFormat ("{0,-50}", Identifys.InstallId);
			sb.Append ("\n");
			sb.AppendFormat ("{0,-50}", "deviceId");
			sb.Append ("\t");
			sb.AppendFormat ("{0,-50}", Identifys.DeviceId);
			sb.Append ("\n");

			sb.AppendFormat ("{0,-50}", "pltform");
			sb.Append ("\t");
			sb.AppendFormat ("{0,-50}", cfg.CurrentConfig.platform);
			sb.Append ("\n");
			sb.AppendFormat ("{0,-50}", "buildVersion");
			sb.Append ("\t");
			sb.AppendFormat ("{0,-50}", cfg.CurrentConfig.buildVersion);
			sb.Append ("\n");
			sb.AppendFormat ("{0,-50}", "version");
			sb.Append ("\t");
			sb.AppendFormat ("{0,-50}", cfg.CurrentConfig.version);
			sb.Append ("\n");
			sb.AppendFormat ("{0,-50}", "unityVersion");
			sb.Append ("\t");
			sb.AppendFormat ("{0,-50}", Application.unityVersion);
			sb.Append ("\n");

			MyDebug.Debug.Log (sb.ToString ());
		}
	}

	public override void Release ()
	{
		Application.RegisterLogCallback (null);
		if (sw != null) {
			sw.Close ();
			sw = null;
		}
	}

	void HandleLog (string logString, string stackTrace, LogType type)
	{
		SW.WriteLine (string.Format ("######## {0} ########", DateTime.Now.ToString ()));
		SW.WriteLine (logString);
		SW.WriteLine (stackTrace);
		SW.Flush ();
	}

	[ContextMenu ("ToggleLog")]
	public void ToggleLog ()
	{
		logOn = !logOn;
		PlayerPrefs.SetInt ("LogOn", logOn ? 1 : 0);
		PlayerPrefs.Save ();
		UnityEngine.Debug.Log ("logOn : " + logOn);

		if (logOn) {
			MyDebug.Debug.logLevel = LogLevel.Warning;
		} else {
			MyDebug.Debug.logLevel = LogLevel.Off;
		}
	}

	[ContextMenu ("DeleteLogFile")]
	void DeleteLogFile ()
	{
		var fileList = Directory.GetFiles (Application.persistentDataPath, "*.log");
		if (fileList != null) {
			foreach (var file in fileList) {
				File.Delete (file);
			}
		}
	}

	void EmailToUs ()
	{
	}

	void Update ()
	{
		new_y = Input.acceleration.y;
		d_y = new_y - old_y;
		old_y = new_y;
		if (Mathf.Abs (d_y) > threshold_y) {
			shakeCount++;
			if (shakeCount >= 5) {
				shakeCount = 0;

				Handheld.Vibrate ();
				ToggleLog ();
			} else {
				return;
			}
		}
	}
}
