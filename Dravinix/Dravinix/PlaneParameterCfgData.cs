/*
 * Parses the "planeParameter" JSON into one PlaneParameter per plane id, each carrying a
 * PlaneNature and a table of offsets keyed by ParameterType. Lookups by plane id search the list
 * linearly.
 */
using System;
using System.Collections.Generic;
using MiniJSON;

namespace Dravinix
{
	public class PlaneParameterCfgData : TextCfgData
	{
		public override string ConfigFileName
		{
			get
			{
				return "planeParameter";
			}
		}

		/// <summary>
		/// Keyed by plane id; each entry gives "Nature" and "Attr", parameter ids to offsets.
		/// </summary>
		protected override void Load(string cfgDataContent)
		{
			_dataList.Clear();
			var json = Json.Deserialize(cfgDataContent) as Dictionary<string, object>;
			foreach (var pair in json)
			{
				var data = pair.Value as Dictionary<string, object>;
				var attr = new Dictionary<ParameterType, float>(new ParameterTypeComparer());
				// A missing "Attr" section yields an empty table. Each key is a numeric parameter
				// id that is converted to its ParameterType, and int.Parse throws on a key that
				// isn't numeric.
				foreach (var attrPair in DataUtil.TryGetDictionary(data, "Attr") ?? new Dictionary<string, object>())
					attr[CfgDataUtils.ParamId2Type(int.Parse(attrPair.Key))] = Convert.ToSingle(attrPair.Value);
				_dataList.Add(new PlaneParameter(int.Parse(pair.Key), DataUtil.TryGetEnum<PlaneNature>(data, "Nature"), attr));
			}
		}

		public PlaneParameter GetPlaneParameter(int planeId)
		{
			PlaneParameter planeParameter = null;
			for (int i = 0; i < this._dataList.Count; i++)
			{
				if (this._dataList[i].Id == planeId)
				{
					planeParameter = this._dataList[i];
					break;
				}
			}
			// An unknown id logs an error and falls back to the first loaded entry. This call
			// therefore throws when the list is empty.
			if (planeParameter == null)
			{
				Debugger.LogErrorFormat("飞机没有配置参数,请检核对置文件, 飞机id = " + planeId, new object[0]);
				planeParameter = this._dataList[0];
			}
			return planeParameter;
		}

		public float GetAttrValue(int planeId, ParameterType paraType)
		{
			PlaneParameter planeParameter = this.GetPlaneParameter(planeId);
			return (null == planeParameter) ? 0f : planeParameter.GetOffsetAttrOrDefault(paraType);
		}

		private List<PlaneParameter> _dataList = new List<PlaneParameter>();
	}
}
