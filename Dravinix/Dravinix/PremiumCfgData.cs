/*
 * Loads the "premiumData" JSON into a list of Premium records, each holding an id, a PremiumType
 * and an Affect value. Lookups by id or by type scan the list linearly and return the first match
 * in list order.
 */
using System;
using System.Collections.Generic;
using MiniJSON;

namespace Dravinix
{
    public struct PremiumTypeComparer : IEqualityComparer<PremiumType>
	{
		public bool Equals(PremiumType x, PremiumType y)
		{
			return x == y;
		}

		/// <summary>
		/// Hashes by the enum's underlying int, so equal types always share a hash.
		/// </summary>
		public int GetHashCode(PremiumType x)
		{
			return (int)x;
		}
	}

	public class Premium
	{
		public override string ToString()
		{
			return string.Format("[Premium: Id={0}, Type={1}, Affect={2}]", this.Id, this.Type, this.Affect);
		}

		public int Id;
		public PremiumType Type;
		public float Affect;
	}

    public class PremiumCfgData : TextCfgData
	{
		public List<Premium> PremiumList { get; private set; }

		public PremiumCfgData()
		{
			PremiumList = new List<Premium>();
		}

		public override string ConfigFileName
		{
			get
			{
				return "premiumData";
			}
		}

		/// <summary>
		/// Keyed by premium id; each entry gives "Type" and "Affect" ("5%" reads as 0.05).
		/// </summary>
		protected override void Load(string cfgDataContent)
		{
			PremiumList.Clear();
			var json = Json.Deserialize(cfgDataContent) as Dictionary<string, object>;
			foreach (var pair in json)
			{
				var data = pair.Value as Dictionary<string, object>;
				PremiumList.Add(new Premium
				{
					Id = int.Parse(pair.Key),
					Type = DataUtil.TryGetEnum<PremiumType>(data, "Type"),
					Affect = DataUtil.ParseFloat(DataUtil.TryGetString(data, "Affect"))
				});
			}
		}

		/// <summary>
		/// Returns PremiumType.None for an unknown id.
		/// </summary>
		public PremiumType GetPremiumType(int premiumId)
		{
			PremiumType result = PremiumType.None;
			foreach (Premium item in PremiumList)
			{
				if (item.Id == premiumId)
				{
					result = item.Type;
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// If several premiums share a type, only the first one loaded is returned. Returns null
		/// when no premium has that type.
		/// </summary>
		public Premium GetPremium(PremiumType pType)
		{
			Premium result = null;
			foreach (Premium item in PremiumList)
			{
				if (item.Type == pType)
				{
					result = item;
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// Returns null for an unknown id, whereas GetPremiumType returns None in that case.
		/// </summary>
		public Premium GetPremium(int pId)
		{
			Premium result = null;
			foreach (Premium item in PremiumList)
			{
				if (item.Id == pId)
				{
					result = item;
					break;
				}
			}
			return result;
		}
	}
}
