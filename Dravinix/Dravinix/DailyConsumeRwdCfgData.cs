/*
 * Overrides ConfigFileName to return dailyConsumeRwd; everything else comes from the base class.
 */
using MiniJSON;


namespace Dravinix
{
	public class DailyConsumeRwdCfgData : OAConsumeRwdCfgData
	{
		public override string ConfigFileName { get { return "dailyConsumeRwd"; } }
	}
}
