using System.Collections.Generic;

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
		/// Linear search by Id. An unknown id logs an error and returns the first entry, so an
		/// empty list throws instead of returning null.
		/// </summary>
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
			if (planeParameter == null)
			{
				Debugger.LogError("飞机没有配置参数,请检核对置文件, 飞机id = " + planeId, new object[0]);
				planeParameter = this._dataList[0];
			}
			return planeParameter;
		}

		/// <summary>
		/// GetPlaneParameter never returns null while the list has entries, so the 0 branch is
		/// reached only if the first entry itself is null.
		/// </summary>
		public float GetAttrValue(int planeId, ParameterType paraType)
		{
			PlaneParameter planeParameter = this.GetPlaneParameter(planeId);
			return (null == planeParameter) ? 0f : planeParameter.GetOffsetAttrOrDefault(paraType);
		}

		private List<PlaneParameter> _dataList = new List<PlaneParameter>();
	}
}
