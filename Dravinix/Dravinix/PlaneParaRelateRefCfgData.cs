/*
 * Maps each ParameterType to a reference value read from the "planeParaRelateRef" JSON object,
 * whose keys are enum member names and whose values are numbers. Types absent from the file give
 * 100.
 */
using System;
using System.Collections.Generic;

namespace Dravinix
{
	public class PlaneParaRelateRefCfgData : ICfgData
	{
		private Dictionary<ParameterType, float> paraRelateRef;

		public PlaneParaRelateRefCfgData()
		{
			this.paraRelateRef = new Dictionary<ParameterType, float>(default(ParameterTypeComparer));
		}

		public void LoadConfig()
		{
			this.LoadRaraRelateRef();
		}

		private void LoadRaraRelateRef()
		{
			// The table is cleared before reading. If the file doesn't deserialize to an object,
			// the table stays empty and every lookup returns 100.
			this.paraRelateRef.Clear();
			string text = ConfigDataHelper.ReadFileContent("planeParaRelateRef");
			Dictionary<string, object> dictionary = MiniJSON.Json.Deserialize(text) as Dictionary<string, object>;
			if (dictionary != null)
			{
				foreach (KeyValuePair<string, object> keyValuePair in dictionary)
				{
					ParameterType paraType = (ParameterType)Enum.Parse(typeof(ParameterType), keyValuePair.Key);
					float refVal = float.Parse(keyValuePair.Value.ToString());
					this.paraRelateRef[paraType] = refVal;
				}
			}
		}

		public float GetRefVal(ParameterType paraType)
		{
			float result = 100f;
			if (!this.paraRelateRef.TryGetValue(paraType, out result))
			{
				result = 100f;
			}
			return result;
		}
	}
}
