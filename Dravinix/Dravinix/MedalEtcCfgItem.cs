/*
 * One area's medal threshold, with reward and experience per mode.
 */
namespace Dravinix
{
	public class MedalEtcCfgItem
	{
		public int area;
		public int minMedal;
		public int rwd1v1;
		public int rwd2v2;
		public int rwd4v4;
		public int exp1v1;
		public int exp2v2;
		public int exp4v4;
	}
}
