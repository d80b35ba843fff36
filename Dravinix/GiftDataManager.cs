/*
 * Holds gift config parsed from the giftData file, plus start and expiry windows for two gifts, A
 * and B, which Init fills from a dictionary. Each Visible property is true only when server time
 * is inside that gift's window and the user's last receive time for that gift is not. Before Init,
 * all four times are 0.
 */
using System.Collections.Generic;

public class GiftDataManager : DataMgrSingleton<GiftDataManager> {
	public Dictionary<string, object> GiftData = new Dictionary<string, object>();

	private double GiftAStartTime {
		get;
		set;
	}

	private double GiftBStartTime {
		get;
		set;
	}

	private double GiftAExpireTime {
		get;
		set;
	}

	private double GiftBExpireTime {
		get;
		set;
	}

	protected override void LoadConfig() {
		string text = ConfigDataHelper.ReadFileContent("giftData");
		GiftData = (MiniJSON.Json.Deserialize(text) as Dictionary<string, object>);
	}

	public void Init(object obj) {
		Dictionary<string, object> dictionary = obj as Dictionary<string, object>;
		if (dictionary != null) {
			// Each value goes through ToString and then double.Parse, so JSON numbers and numeric
			// strings both parse. A missing key throws and leaves the later times unset.
			GiftAStartTime = double.Parse(dictionary["GiftAStartTime"].ToString());
			GiftBStartTime = double.Parse(dictionary["GiftBStartTime"].ToString());
			GiftAExpireTime = double.Parse(dictionary["GiftAExpireTime"].ToString());
			GiftBExpireTime = double.Parse(dictionary["GiftBExpireTime"].ToString());
		}
	}

	public bool GiftAVisible {
		get {
			if (MonoBehaviourSingleton<TimeManager>.inst.ServerTime <= GiftAExpireTime && MonoBehaviourSingleton<TimeManager>.inst.ServerTime >= GiftAStartTime) {
				// A receive time inside the current window hides the gift. For example, with a
				// window of 100–200, a receive time of 150 hides it, while 50 shows it.
				if (UserProfile.inst.ReceiveGiftATime >= GiftAStartTime && UserProfile.inst.ReceiveGiftATime <= GiftAExpireTime) {
					return false;
				}
				return true;
			}
			return false;
		}
	}

	public bool GiftBVisible {
		get {
			if (MonoBehaviourSingleton<TimeManager>.inst.ServerTime <= GiftBExpireTime && MonoBehaviourSingleton<TimeManager>.inst.ServerTime >= GiftBStartTime) {
				if (UserProfile.inst.ReceiveGiftBTime >= GiftBStartTime && UserProfile.inst.ReceiveGiftBTime <= GiftBExpireTime) {
					return false;
				}
				return true;
			}
			return false;
		}
	}
}
