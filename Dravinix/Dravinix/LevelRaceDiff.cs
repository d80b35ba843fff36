/*
 * Holds a ParameterType-to-float map, exposes it directly, prints it as JSON, and reads single
 * entries with a zero fallback.
 */
using System.Collections.Generic;
using MiniJSON;

namespace Dravinix
{
	public class LevelRaceDiff
	{
		Dictionary<ParameterType, float> attr;

		public LevelRaceDiff(Dictionary<ParameterType, float> attr)
		{
			this.attr = attr;
		}

		public Dictionary<ParameterType, float> Attr { get { return attr; } }

		public override string ToString ()
		{
			return string.Format ("[LevelRaceDiff: Attr={0}]", Json.Serialize (Attr));
		}

		public float GetAttrValueOrDefault(ParameterType _pType)
		{
			if (attr.ContainsKey (_pType))
				return attr [_pType];
			
			// A missing key yields 0 rather than an exception.
			return 0;
		}
	}
}
