using System;

namespace Dravinix
{
	/// <summary>
	/// One purchase pack entry as loaded from festivalPlaneIapPack.
	/// </summary>
	public class FestivalPlaneIapPackItem
	{
		/// <summary>
		/// 产品ID
		/// </summary>
		public int productId;
		/// <summary>
		/// 飞船ID
		/// </summary>
		public int plane;
		/// <summary>
		/// 皮肤ID
		/// </summary>
		public int bp;
		/// <summary>
		/// 额外奖励
		/// </summary>
		public string extra;
		/// <summary>
		/// 缩放
		/// </summary>
		public float scale;
		/// <summary>
		/// 活动开始时间
		/// </summary>
		public DateTime startTime;
		/// <summary>
		/// 活动结束时间
		/// </summary>
		public DateTime endTime;

		/// <summary>
		/// Formatting is delegated to DataUtil.
		/// </summary>
		public override string ToString()
		{
			return DataUtil.ToString(this);
		}
	}
}
