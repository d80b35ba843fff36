using System;
using System.Linq;
using System.Collections.Generic;
using XLua;
using MiniJSON;

/// <summary>
/// One naval mission together with its level entries.
/// </summary>
public class NavalBattleBean {
	public int missionID;
	public bool isOpen;//基于LUA
	public List<NavalBattleLevelBean> levelBeanList;

	public int LevelCnt
	{
		get
		{
			// Throws if levelBeanList was never assigned.
			return levelBeanList.Count;
		}
	}

	public NavalBattleLevelBean GetLevelBean(int level)
	{
		// Matches on the level field, not the list position; returns null if no entry has that
		// level.
		return levelBeanList.Where(item => item.level == level).FirstOrDefault ();
	}

	public override string ToString ()
	{
		return string.Format ("[NavalBattleBean: missionID={0}, isOpen={1}, levelBeanList={2}]",missionID, isOpen, Json.Serialize(levelBeanList));
	}
}

/// <summary>
/// NB gui 数据.
/// </summary>
public class NBGUIData
{
	/// <summary>
	/// Total Title delay
	/// </summary>
    public const float timeTitleDelay = 2f;
	/// <summary>
	/// Title timing: fade in 0.25 + hold 1 + fade out 0.25 = 1.5s, inside the 2s title delay.
	/// </summary>
	public const float timeTitleFadein = 0.25f;
	public const float timeTitleFadeout = 0.25f;
	/// <summary>
	/// Hold time between the title fades.
	/// </summary>
	public const float timeTitleSustain = 1f;
	/// <summary>
	/// total Screen fadeout sustain time
	/// </summary>
	public const float screenFadeoutDelay = 4f;
	/// <summary>
	/// 播放第一句剧情 时间间隔
	/// </summary>
	public const float firstDramaDelay = 4.5f;
	/// <summary>
	/// 播放完最后一句剧情后的间隔
	/// </summary>
	public const float enterSubtaskDelayAfterDramaFinish = 1f;



	/// <summary>
	/// Task Bar fade in sustain time
	/// </summary>
	public const float timeTaskFadein = 0.25f;
	/// <summary>
	/// Task Bar fade out sustain time
	/// </summary>
	public const float timeTaskFadeout = 0.25f;
	/// <summary>
	/// Task Bar sustain time
	/// </summary>
	public const float timeTaskSustain = 3f;
	/// <summary>
	/// Single txt fade in scale
	/// </summary>
	public const float txtFadeinScale = 0.7f;

	/// <summary>
	/// Single txt fade out scale
	/// </summary>
	public const float txtFadeoutScale = 1;
	/// <summary>
	/// Drama txt fade in sustain time
	/// </summary>
	public const float timeDramaTxtFadein = 0.25f;
	/// <summary>
	/// Drama txt fade out sustain time
	/// </summary>
	public const float timeDramaTxtFadeout = 0.25f;
	/// <summary>
	/// Drama txt sustain time
	/// </summary>
	public const float timeDramaTxtSuatain = 3.5f;//基于剧情碎片UI需交互动画8.5秒硬编码
	/// <summary>
	/// Delay between two drama with animation behide
	/// </summary>
	public const float delayBetweenDramaWithinAnim = 0f;
	/// <summary>
	/// Delay between two drama without animation behide
	/// </summary>
	public const float delayBetweenDramaWithoutAnim = 1f;
	/// <summary>
	/// Next sub task drama open delay
	/// 任务栏消失后，间隔0.5秒，系统按顺序执行后续剧情、动画等演出（符合下一个子任务的task bar/剧情等table编辑流程中的next setting，否则继续此ingSubTask的剧情）。
	/// </summary>
	public const float nextSubtaskDramaDelay = 0.5f;
}
