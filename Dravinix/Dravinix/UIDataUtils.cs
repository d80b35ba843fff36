/*
 * Maps game identifiers, enum values and numbers to sprite names, texture names, localized text
 * and formatted strings for the UI. Most methods are plain switches or string concatenation, while
 * several read from CfgDataCollection config tables, LanguageManager or TimeManager. GetRewardIcon
 * ties many of them together, routing a reward id by its prefix to the currency, weapon, plane,
 * coat or config-table helpers. Hash and HashArgs build key/value Hashtables from flat argument
 * lists, and Hash also turns numeric values into floats.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Dravinix
{
	public static partial class UIDataUtils
	{
		/// <summary>
		/// Multiplier that turns a 0–255 channel value into Unity's 0–1 range in ConvertColor; 255
		/// * 0.00392 gives 0.9996, just under 1.
		/// </summary>
		public static float CX{
			get { return 0.00392f; }
		}

		public const string BTN_Gray = "H_BTN_Gray";

		public const string BTN_Blue = "H_BTN_Blue";

		public const string BTN_Organge = "H_BTN_Orange";

		public const string BTN_None = "Bottom_Button_List_03";

		/// <summary>
		/// Returns the sprite for a cost type, and inGame appends "_Ingame", so diamond in game
		/// gives "Icon_Diamond_Ingame". Any type not listed falls back to "Icon_gold".
		/// </summary>
		public static string GetCostSprite (this CostType cType, bool inGame = false)
		{
			string spriteName = string.Empty;
			switch (cType) {
			case CostType.gold:
				spriteName = "Icon_BigGold";
				break;
			case CostType.diamond:
				spriteName = "Icon_Diamond";
				break;
			case CostType.powerCrystal:
				spriteName = "Energy_crystal";
				break;
			case CostType.powerFragment:
				spriteName = "Energy_fragment";
				break;
			case CostType.powerShard:
				spriteName = "Energy_shard";
				break;
			case CostType.darkCrystal:
				spriteName = "Dark_energy_crystal";
				break;
			default:
				spriteName = "Icon_gold";
				break;
			}

			return string.Format("{0}{1}", spriteName, inGame ? "_Ingame" : string.Empty);
		}

		/// <summary>
		/// Matches the whole resource id string exactly; an id not in the list yields an empty
		/// string.
		/// </summary>
		public static string GetResIcon (string resId)
		{
			string resIconName = string.Empty;
			switch (resId) {
			case "gold":
				resIconName = "Icon_Gold";
				break;
			case "diamond":
				resIconName = "Icon_Diamond";
				break;
			case "powerCrystal":
				resIconName = "Energy_crystal";
				break;
			case "powerFragment":
				resIconName = "Energy_fragment";
				break;
			case "powerShard":
				resIconName = "Energy_shard";
				break;
			case "darkCrystal":
				resIconName = "Dark_energy_crystal";
				break;
			case "coinF":
				resIconName = "Icon_Friendship_small";
				break;
			case "keyC":
				resIconName = "Icon_key";
				break;
			case "coinL":
				resIconName = "Icon_Lucky_Coin";
				break;
			default:
				break;
			}

			return resIconName;
		}

		/// <summary>
		/// Gold, diamond and coinF icons keep full scale, while every other id is shrunk to 0.4 on
		/// all axes. A null id throws because Equals is called on it.
		/// </summary>
		public static Vector3 GetIconScale (string costId)
		{
			if (costId.Equals ("gold") || costId.Equals ("diamond") || costId.Equals ("coinF")) {
				return Vector3.one;
			}
			return new Vector3 (0.4f, 0.4f, 0.4f);
		}
        //retrun FluencyIconName 
        public static string GetFluencyIcon(ServerState serverState)
        {
            // Casts the enum to its int value so both overloads share one switch.
            return GetFluencyIcon((int)serverState);
        }
        /// <summary>
        /// Only the Fluent and Maintain states have an icon; any other value returns an empty
        /// string.
        /// </summary>
        public static string GetFluencyIcon(int fluency)
        {
            switch (fluency)
            {
                case (int)ServerState.Fluent:
                    return "Signin_icon_Fluent";
                case (int)ServerState.Maintain:
                    return "Signin_icon_Maintain";
               default:
                    return string.Empty;
            }
        }
        //return FluencyStatus
        public static string GetFluencyText(ServerState serverState)
        {
            return GetFluencyText((int)serverState);
        }
        /// <summary>
        /// Looks up the localized status text through LanguageManager keys; other states give an
        /// empty string.
        /// </summary>
        public static string GetFluencyText(int fluency)
        {
            switch (fluency)
            {
                case (int)ServerState.Fluent:
                    return LanguageManager.GetValue("Status_Fluid");
                case (int)ServerState.Maintain:
                    return LanguageManager.GetValue("Status_Maintenance");
                default:
                    return string.Empty;
            }
        }

		public static string GetWeaponSprite (int weaponId)
		{
			return CfgDataCollection.GetUIMiscCfgData(true).GetIconNameWithWeaponId(weaponId);
		}

		/// <summary>
		/// "0.#" keeps at most one decimal and drops a trailing zero: 3.14 gives "3.1" and 2.0
		/// gives "2". The current culture picks the decimal separator.
		/// </summary>
		public static string FormatFloat_D1 (float _val)
		{
			return string.Format ("{0:0.#}", _val);
		}

		/// <summary>
		/// Works like FormatFloat_D1 with up to two decimals: 3.146 gives "3.15".
		/// </summary>
		public static string FormatFloat_D2 (float _val)
		{
			return string.Format ("{0:0.##}", _val);
		}

		/// <summary>
		/// Scales a fraction to a percentage before formatting: 0.1234 gives "12.34%".
		/// </summary>
		public static string Float2Percentage (float _val)
		{
			return string.Format ("{0:0.##}", _val * 100) + "%";
		}

		public static string GetPlaneTexture (int coatId)
		{
			// Coat id 0 returns null at once, without touching the config table.
			if (coatId == 0) {
				return null;
			}

			string textureName = CfgDataCollection.GetPlaneMiscCfgData(true).GetPlaneTextureName (coatId);
			return textureName;
		}

		public static string GetWarshipMissionTexture (string shipCode)
		{
			return "warship_" + shipCode;
		}

		public static string GetIAPSprite (string primaryKey)
		{
			return "IAP_" + primaryKey;
		}

		public static string GetAvatarSprite (string id)
		{
			return "Avatar_" + id;
		}

		public static string GetAvatarBoxIcon (string id)
		{
			return "Avatar_Box_" + id;
		}

		/// <summary>
		/// The literal hyphens in "yyyy-MM-dd" keep this separator independent of culture, unlike
		/// the '/' in MakeDateDisplayRange.
		/// </summary>
		public static string GetFormatTime (DateTime pTime)
		{
			return pTime.ToString ("yyyy-MM-dd");
		}

		/// <summary>
		/// Localized ship level text, looked up by the key shipCode + "_ShipLevel".
		/// </summary>
		public static string GetShipLevel (string shipCode)
		{
			return LanguageManager.GetValue (shipCode + "_ShipLevel");
		}

		/// <summary>
		/// Id 1 has its own free diamond sprite; any other id reuses the IAP sprite, so 5 gives
		/// "IAP_5".
		/// </summary>
		public static string GetDiamondIcon (int Id)
		{
			if (Id == 1) {
				return "Free_diamond";
			}
            
			return GetIAPSprite (Id + string.Empty);
		}

		public static string GetOfferIcon (string tag)
		{
			return tag + "Offer";
		}

		/// <summary>
		/// Builds a tween argument table from alternating keys and values; an odd count logs an
		/// error and returns null. Int and double values become floats and are rewritten in the
		/// args array itself, so a caller passing an array sees them changed. Keys are added
		/// unchanged, and Hashtable.Add throws on a duplicate or null key.
		/// </summary>
		public static Hashtable Hash (params object[] args)
		{
			Hashtable hashTable = new Hashtable (args.Length / 2);
			if (args.Length % 2 != 0) {
				Debug.LogError ("Tween Error: Hash requires an even number of arguments!");
				return null;
			} else {

				for (int i = 0; i < args.Length - 1; i += 2) {

					if (args [i + 1] != null) {
						// Checks the exact runtime type, so a boxed int 3 becomes 3f; other
						// numeric types such as long pass through unchanged.
						if (args [i + 1].GetType () == typeof(int)) {
							int bValue = (int)args [i + 1];
							args [i + 1] = (float)bValue;
						}

						if (args [i + 1].GetType () == typeof(double)) {
							double bValue = (double)args [i + 1];
							args [i + 1] = (float)bValue;
						}
					}

					hashTable.Add (args [i], args [i + 1]);
				}
			}
			return hashTable;
		}

		public static string GetGameModeBKG (GameMode mode)
		{
			return "GameMode_" + mode.ToString ();
		}

		/// <summary>
		/// Pairs arguments the same way as Hash, but stores values as given with no numeric
		/// conversion.
		/// </summary>
		public static Hashtable HashArgs (params object[] args)
		{
			Hashtable hashTable = new Hashtable (args.Length / 2);
			if (args.Length % 2 != 0) {
				Debug.LogError ("Tween Error: Hash requires an even number of arguments!");
				return null;
			} else {
				for (int i = 0; i < args.Length - 1; i += 2) {
					hashTable.Add (args [i], args [i + 1]);
				}

				return hashTable;
			}
		}

		/// <summary>
		/// Color32 converts implicitly to Color by dividing each byte by 255, so 250 becomes about
		/// 0.98.
		/// </summary>
		public static Color RED_TXT_COLOR = new Color32 ((byte)90, (byte)50, (byte)250, (byte)255);
		public static Color BLUE_TXT_COLOR = new Color32 ((byte)81, (byte)162, (byte)247, (byte)255);


		/// <summary>
		/// Takes channels on a 0–255 scale with alpha defaulting to 255: (255, 128, 0) becomes
		/// about (0.9996, 0.502, 0, 0.9996).
		/// </summary>
		public static Color ConvertColor (float r, float g, float b, float a = 255)
		{
			return new Color (r * CX, g * CX, b * CX, a * CX);
		}

		/// <summary>
		/// Amounts at or above 2047483647 show the localized unlimited text. Below that, anything
		/// over 999999 is capped, so 1000000 shows "999999+" and 999999 shows itself.
		/// </summary>
		public static string GetWeaponAmmount (int annount)
		{
			if (annount >= 2047483647) {
				return LocalizeUtils.GetUnlimitedText ();
			}
            
			return annount > 999999 ? "999999+" : annount.ToString ();
		}

		/// <summary>
		/// Simplified Chinese uses a separate experience icon.
		/// </summary>
		public static string GetExpIconName ()
		{
			return LanguageManager.IsChineseSimplified () ? "Icon_XP_CN_Ingame" : "Icon_XP_Ingame";
		}

		public static float AGILITY_DISPLAY_OFFSET = 24;
		private static Dictionary<string, int> costCfgNameList = null;
		private static Dictionary<string, int> resCfgNameList = null;

		/// <summary>
		/// bigger selects the base sprite and false selects its "_2" variant. A category outside B,
		/// A, S and X gets "Type_Have" either way.
		/// </summary>
		public static string GetPlaneCategoryIcon (PlaneCategory cat, bool bigger = true)
		{
			string icon = null;

			switch (cat) {
			case PlaneCategory.B:
				icon = bigger ? "Rarity_Common" : "Rarity_Common_2";
				break;
			case PlaneCategory.A:
				icon = bigger ? "Rarity_Rare" : "Rarity_Rare_2";
				break;
			case PlaneCategory.S:
				icon = bigger ? "Rarity_Epic" : "Rarity_Epic_2";
				break;
			case PlaneCategory.X:
				icon = bigger ? "Rarity_Legendary" : "Rarity_Legendary_2";
				break;
			default:
				icon = "Type_Have";
				break;
			}

			return icon;
		}

		/// <summary>
		/// The index is zero-based while sprite names start at 1: index 0 gives "Activity_Chest_1".
		/// </summary>
		public static string GetScoreBoxIcon (int index)
		{
			return "Activity_Chest_" + (index + 1);
		}

		//0 locking 1:available 2:received
		public static string GetScoreBgIcon (int state)
		{
			// Any state other than 0 and 1, including a negative one, falls through to the
			// received background.
			switch (state) {
			case 0:
				return "Bg_AC_Locking";
			case 1:
				return "Bg_AC_Available";
			default:
				return "Bg_AC_Received";
			}
		}

		public static string IconId2Name (int iconId)
		{
			return CfgDataCollection.GetUIMiscCfgData(true).GetIconNameWithIconId(iconId);
		}

		/// <summary>
		/// Builds "Icon_&lt;part&gt;_&lt;star&gt;", so equipId 2 with star 3 gives "Icon_wing_3".
		/// An unknown id leaves the part empty and gives "Icon__3".
		/// </summary>
		public static string GetEquipmentIcon (int equipId, int star)
		{
			string spriteName = string.Empty;
			switch (equipId) {
			case 1:
				spriteName = "engine";
				break;
			case 2:
				spriteName = "wing";
				break;
			case 3:
				spriteName = "armor";
				break;
			case 4:
				spriteName = "radar";
				break;
			default:
				break;
			}

			return "Icon_" + spriteName + "_" + star;
		}

		/// <summary>
		/// Armor (3) and unknown ids stay unrotated.
		/// </summary>
		public static Vector3 GetEquipmentIconEulers (int equipId)
		{
			Vector3 eulers = Vector3.zero;
			switch (equipId) {
			case 1:
				eulers = new Vector3 (0, 0, 30);
				break;
			case 2:
				eulers = new Vector3 (0, 0, -60);
				break;
			case 4:
				eulers = new Vector3 (0, 0, 120);
				break;
			default:
				break;
			}

			return eulers;
		}

		/// <summary>
		/// Picks the sprite for one star slot. Up to 5 stars, slot values not above the star count
		/// are filled, so star 3 fills slots 1–3 and leaves 4 and 5 as bottom stars. From 6 the
		/// count wraps modulo 6 and filled slots become super stars: star 7 gives delta 1, so slots
		/// 1 and 2 are super and the rest are plain filled stars.
		/// </summary>
		public static string GetEquipmentStarIcon (int star, int slot)
		{
			if (star <= 0) {
				return "Bottom_Equipment_Star";
			}

			int delta = star % 6;
			if (star <= 5) {
				return delta >= slot ? "Equipment_Star" : "Bottom_Equipment_Star";
			} else {
				return (delta + 1) >= slot ? "Equipment_Supper_Star" : "Equipment_Star";
			}
		}

		/// <summary>
		/// Airfoil bonuses show as flat values and every other type as a percentage of addVal:
		/// 0.125 gives "+12.5%", wrapped in a color tag when colouring is true.
		/// </summary>
		public static string GetEquipmentAttr (int equipId, float addVal, bool colouring = true)
		{
			if (equipId == (int)EquipmentType.Airfoil) {
				return colouring ? "<color=#EB63FCFF>+" + UIDataUtils.FormatFloat_D1 (addVal) + "</color>" : "+" + UIDataUtils.FormatFloat_D1 (addVal);
			} else {
				return colouring ? "<color=#EB63FCFF>+" + UIDataUtils.FormatFloat_D1 (addVal * 100) + "%</color>" : "+" + UIDataUtils.FormatFloat_D1 (addVal * 100) + "%";
			}
		}

		/// <summary>
		/// "tintBlue" is the only named color and is swapped for its hex value. Any other color
		/// string is inserted as given after '#', so "ff0000" with "Hi" gives
		/// "&lt;color=#ff0000&gt;Hi&lt;/color&gt;".
		/// </summary>
		public static void GetColorText (ref string text, string color)
		{
			switch (color) {
			case "tintBlue":
				color = "35c6e6";
				break;
			default:
				break;
			}
			text = string.Format ("<color=#{0}>{1}</color>", color, text);
		}

		public static string GetCoatIcon (int coatId)
		{
			return "Coat_" + coatId;
		}

		public static string GetRespositoryResIcon (string resId)
		{
			return CfgDataCollection.GetUIMiscCfgData(true).GetIconNameWithResId(resId);
		}

		/// <summary>
		/// The end date is the start timestamp plus duration, and both are converted to local time.
		/// In the format string, '/' is replaced by the current culture's date separator.
		/// </summary>
		public static string MakeDateDisplayRange (double timestamp, double duration)
		{
			DateTime pStartTime = TimeManager.TimestampToLocalTime (timestamp);
			DateTime pEndTime = TimeManager.TimestampToLocalTime (timestamp + duration);
			return pStartTime.ToString ("yyyy/MM/dd") + "-" + pEndTime.ToString ("yyyy/MM/dd");
		}

		/// <summary>
		/// The player's own row always uses its own background. Other rows alternate by index
		/// parity, with even rows getting "Bkg_List".
		/// </summary>
		public static string GetListItemBgIcon (int index, bool isMyself = false)
		{
			return isMyself ? "Bkg_List_Myself" : (index % 2 == 0 ? "Bkg_List" : "Bkg_List_2");
		}

		/// <summary>
		/// Accepts zero-based slots 0–2 and returns "Number_1" to "Number_3"; any other slot gives
		/// null.
		/// </summary>
		public static string GetSelectPlaneIndexIcon (int slot)
		{
			if (slot < 0 || slot > 2) {
				return null;
			}

			return "Number_" + (slot + 1);
		}

		/// <summary>
		/// A mode without a listed icon returns null.
		/// </summary>
		public static string GetGameModeIcon (GameMode gameMode)
		{
			if (gameMode == GameMode.PHOTON_VER_2V2) {
				return "Schema_Icon_5";
			} else if (gameMode == GameMode.PHOTON_VER_4V4) {
				return "Schema_Icon_4";
			} else if (gameMode == GameMode.PHOTON_ACT_BDB) {
				return "Schema_Icon_3";
			} else if (gameMode == GameMode.PHOTON_ACT_CFB) {
				return "Schema_Icon_2";
			} else if (gameMode == GameMode.PHOTON_ACT_TSC) {
				return "Schema_Icon_1";
			} else if (gameMode == GameMode.PHOTON_PRACTICE_1V1) {
				return "Schema_Icon_8";
			} else if (gameMode == GameMode.PHOTON_PRACTICE_2V2) {
				return "Schema_Icon_7";
			} else if (gameMode == GameMode.PHOTON_FREE_FLIGHT) {
				return "Schema_Icon_6";
			}
            
			return null;
		}

		/// <summary>
		/// Matches the mode string exactly and case-sensitively; any other value returns null.
		/// </summary>
		public static string GetMainModeIcon (string mode)
		{
			if (mode == "FREE") {
				return "Schema_Icon_11";
			} else if (mode == "ACT") {
				return "Schema_Icon_13";
			} else if (mode == "VS") {
				return "Schema_Icon_12";
			}

			return null;
		}

		/// <summary>
		/// Resolves the plane's default coat and then its texture name. If that default coat is 0,
		/// GetPlaneTexture returns null and the concatenation yields just "Icon_".
		/// </summary>
		public static string GetPlaneSamllSprite (this int planeId)
		{
			return "Icon_" + GetPlaneTexture (CfgDataCollection.GetCoatCfgData(true).GetDefaultCoat (planeId));
		}

		/// <summary>
		/// Unlike GetPlaneTexture, coat id 0 is not special-cased and goes straight to the config
		/// lookup.
		/// </summary>
		public static string GetRewardCoatIcon (int coatId)
		{
			string plainName = CfgDataCollection.GetPlaneMiscCfgData(true).GetPlaneTextureName (coatId);
			return "Icon_" + plainName;
		}

		/// <summary>
		/// Discards the rotation and scale results and keeps only the sprite name.
		/// </summary>
		public static string GetRewardIcon (string rewardId)
		{
			Vector3 eulers = Vector3.zero;
			Vector3 scale = Vector3.one;
			return GetRewardIcon (rewardId, ref eulers, ref scale, 0, true);
		}

		/// <summary>
		/// The icon of a reward id, by its prefix as GetRewardName reads it: currencies by their
		/// resource icon (with adapter also their scale), weapons (DD_id), planes (FJ_id) and coats
		/// (TZ_id) by their pictures, liveness by the activity icon, anything else from the UI
		/// table. The rotation is left as given; kind picks no other icon.
		/// </summary>
		public static string GetRewardIcon (this string rewardId, ref Vector3 eulers, ref Vector3 scale, int kind = 0, bool adapter = false)
		{
			// Only the part before the first underscore picks the branch, and the currency
			// branches pass the whole rewardId on. For DD, FJ and TZ the second part must parse as
			// an int, so "FJ_12" passes 12, while a missing or non-numeric part throws.
			string[] args = rewardId.Split ('_');
			switch (args [0]) {
			case "gold":
			case "diamond":
			case "powerFragment":
			case "powerShard":
			case "powerCrystal":
			case "darkCrystal":
			case "coinF":
			case "coinL":
			case "keyC":
				if (adapter)
					scale = GetIconScale (rewardId);
				return GetResIcon (rewardId);
			case "DD":
				return GetWeaponSprite (int.Parse (args [1]));
			case "FJ":
				return GetPlaneSamllSprite (int.Parse (args [1]));
			case "TZ":
				return GetRewardCoatIcon (int.Parse (args [1]));
			case "liveness":
				return "Icon_Activity";
			default:
				return GetRespositoryResIcon (rewardId);
			}
		}

		/// <summary>
		/// Only ranks 1 to 3 have a sprite; any other rank returns an empty string.
		/// </summary>
		public static string GetRankIcon (int rank)
		{
			string icon = string.Empty;
			if (rank > 0 && rank < 4) {
				icon = "Ranking" + rank;
			}

			return icon;
		}

		/// <summary>
		/// Chest ids below 3, including negatives, map to the rare floor, 3–4 to epic and 5–6 to
		/// legend. 7 or more gives an empty string.
		/// </summary>
		public static string GetLuckyRewardPlaneBgIcon (int chestId)
		{
			if (chestId < 3) {
				return "rare_floor";
			} else if (chestId < 5) {
				return "epic_floor";
			} else if (chestId < 7) {
				return "Legend_floor";
			} else {
				return string.Empty;
			}
		}

		public static string GetCustomCommandIcon(int commandId)
		{
			// The command id is zero-based: 0 gives "Message_M1".
			return "Message_M"+(commandId+1);
		}

		/// <summary>
		/// inGame selects the active variant of each boost sprite; unknown boost ids return an
		/// empty string.
		/// </summary>
		public static string GetBoostIcon (int boostId, bool inGame = false)
		{
			switch (boostId) {
			case (int)BoosterType.EXPERIENCE:
				return inGame ? "Boost_XP_active" : "Boost_XP";
			case (int)BoosterType.BOUNTY:
				return inGame ? "Boost_reward_active1" : "Boost_reward";
			case (int)BoosterType.ATTACK:
				return inGame ? "Boost_attack_active1" : "Boost_attack";
			case (int)BoosterType.ARMOR:
				return inGame ? "Boost_armor_active1" : "Boost_armor";
			default:
				return string.Empty;
			}
		}

		/// <summary>
		/// Gets the version cover.
		/// </summary>
		/// <returns>The version cover.</returns>
		/// <param name="seasonId">Season identifier.</param>
		public static string GetHelmetCoatAdImage(int seasonId)
        {
			return "Cover_S" + seasonId;
		}

		/// <summary>
		/// Gets the version cover the main menu .
		/// </summary>
		/// <returns>The version cover the main menu.</returns>
		/// <param name="seasonId">Season identifier.</param>
		public static string GetHelmetCoatAdIcon(int seasonId)
		{
			// Appends "_Limited_CN" or "_Limited_EN" depending on whether the language is
			// simplified Chinese.
			return LanguageManager.IsChineseSimplified() ? "Cover_S" + seasonId + "_Limited_CN" : "Cover_S" + seasonId + "_Limited_EN";
		}

		/// <summary>
		/// Gets the golden helmet seaon open banner BG.
		/// </summary>
		/// <returns>The golden helmet seaon open banner BG.</returns>
		/// <param name="seasonId">Season identifier.</param>
		public static string GetGoldenHelmetSeaonOpenBannerBG(int seasonId)
		{
			// Uses the same language split as GetHelmetCoatAdIcon: season 2 in English gives
			// "GH_Bg_S2_EN".
			return LanguageManager.IsChineseSimplified() ? "GH_Bg_S" + seasonId + "_CN" : "GH_Bg_S" + seasonId + "_EN";
		}
	}
}
