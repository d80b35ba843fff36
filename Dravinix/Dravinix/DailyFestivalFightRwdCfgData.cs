/*
 * Overrides ConfigFileName to return dailyFFRwd; everything else comes from the base class.
 */
using MiniJSON;


namespace Dravinix
{
	public class DailyFestivalFightRwdCfgData : OAFightRwdCfgData
	{
		public override string ConfigFileName { get { return "dailyFFRwd"; } }
	}
}
