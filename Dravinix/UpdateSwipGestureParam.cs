using UnityEngine;
using System.Collections.Generic;

public class UpdateSwipGestureParam : MonoBehaviour {
	public SwipeRecognizer swipeRecognizer;
	void Awake() {
		Messenger.AddListener("UserProfileUpdated", UpdateParam);
	}

	void UpdateParam() {//现版本改的是安卓中滑动识别的参数，所以引用只放在安卓
		string content = ConfigDataHelper.ReadFileContent("swipgestureparam");
		var dict = MiniJSON.Json.Deserialize(content) as Dictionary< string, object > ;
		#if UNITY_ANDROID
		if(dict != null)
		{
			dict = dict["Android"] as Dictionary< string, object > ;
			if(dict.ContainsKey("MinDistance"))
			{
				swipeRecognizer.MinDistance = float.Parse(dict["MinDistance"].ToString());
			}
			if(dict.ContainsKey("MaxDistance"))
			{
				swipeRecognizer.MaxDistance = float.Parse(dict["MaxDistance"].ToString());
			}
			if(dict.ContainsKey("MinVelocity"))
			{
				swipeRecognizer.MinVelocity = float.Parse(dict["MinVelocity"].ToString());
			}
		}
		#endif
	}

	void OnDestroy() {
		Messenger.RemoveListener("UserProfileUpdated", UpdateParam);
	}
}
