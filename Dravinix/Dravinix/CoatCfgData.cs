/*
 * Loads coat entries from the coatEtc JSON object into one list and answers lookups by plane, coat
 * id and type with linear scans over that list. LoadConfig must run before any query; each load
 * clears the list first, so reloading replaces the entries rather than appending to them.
 */
using System;
using System.Collections.Generic;
using MiniJSON;

namespace Dravinix
{
    public class CoatCfgData : ICoatCfgData, ICfgData
    {
        List<CoatEtcInfo> allCoats;

        public CoatCfgData()
        {
			allCoats = new List<CoatEtcInfo> ();
        }

        public void LoadConfig()
        {
			LoadCoatEtc ();
        }

        void LoadCoatEtc()
        {
			allCoats.Clear ();

			string content = ConfigDataHelper.ReadFileContent("coatEtc");

			var map = Json.Deserialize(content) as Dictionary<string, object>;
			foreach (var pair in map) 
			{
				// Each top-level key is the coat id as a decimal string; a non-numeric key makes
				// int.Parse throw and stops the load.
				var id = int.Parse (pair.Key);
				var info = pair.Value as Dictionary<string, object>;
				var coatInfo = new CoatEtcInfo (id);
				coatInfo.plane = DataUtil.TryGetInt (info, "plane", 0);
				coatInfo.coatType = DataUtil.TryGetInt (info, "typ", 0);
				// Price fields are read only for type 1 coats; other types keep the CoatEtcInfo
				// defaults.
				if (coatInfo.coatType == 1)
				{
					coatInfo.priceType = DataUtil.TryGetString (info, "priTyp", string.Empty);
					coatInfo.priceValue = DataUtil.TryGetInt (info, "priVal", 0);
					coatInfo.salePrice = DataUtil.TryGetInt (info, "salPri", 0);
					coatInfo.giftPrice = DataUtil.TryGetInt (info, "gifPri", 0);
				}
				// Type 2 coats get a time window: with s parsed as a date and h of 48, endTime is
				// two days after startTime. With an empty s, both times stay at their defaults.
				if (coatInfo.coatType == 2)
				{
					var dateString = DataUtil.TryGetString (info, "s", string.Empty);

					if (! string.IsNullOrEmpty (dateString)) 
					{
						coatInfo.startTime = DateTime.Parse (dateString);
						coatInfo.endTime = coatInfo.startTime.AddHours (DataUtil.TryGetFloat (info, "h", 0));
					}
				}
				allCoats.Add (coatInfo);
			}
        }

        public List<CoatEtcInfo> GetSuitCoatList(int planeId)
        {
			List<CoatEtcInfo> suitCoatCfgList = new List<CoatEtcInfo> ();
			for (int i = 0; i < allCoats.Count; i++)
			{
				CoatEtcInfo info = allCoats [i];
				if (! info.IsSuitPlane (planeId))
					continue;
				suitCoatCfgList.Add (info);
			}
			return suitCoatCfgList;
        }

        public bool IsSuitCoat(int planeId, int coatId)
        {
			for (int i = 0; i < allCoats.Count; i++)
			{
				CoatEtcInfo info = allCoats [i];
				if (info.id == coatId && info.IsSuitPlane (planeId))
					return true;
			}
			return false;
        }

        public CoatEtcInfo GetCoatEtcInfo(int coatId)
        {
			for (int i = 0; i < allCoats.Count; i++)
			{
				CoatEtcInfo info = allCoats [i];
				if (info.id == coatId)
					return info;
			}
			return null;
        }

        /// <summary>
        /// Returns the id of the first type 0 coat in list order that suits the plane, or 0 when
        /// none does.
        /// </summary>
        public int GetDefaultCoat(int planeId)
        {
			int coatId = 0;
			for (int i = 0; i < allCoats.Count; i++)
			{
				CoatEtcInfo info = allCoats [i];
				if (info.coatType != 0 || info.IsSuitPlane (planeId) == false)
					continue;
				coatId = info.id;
				break;
			}
			return coatId;
        }

        public List<CoatEtcInfo> GetCoatEtcInfoByType(int coatType)
        {
			List<CoatEtcInfo> infoList = new List<CoatEtcInfo> ();
			for (int i = 0; i < allCoats.Count; i++)
			{
				CoatEtcInfo info = allCoats [i];
				if (info.coatType == coatType)
					infoList.Add (info);
			}
			return infoList;
        }

    }
}
