/*
 * Holds fixed timing data for drama animation clips and the clip lists played when entering a
 * naval battle level. DramaAnimClipAttr is a plain record of five timing points.
 * DramaAnimationClipMgr builds both lookup tables once, in its private constructor, the first time
 * Inst is read, and afterwards only reads them. Clip attributes are looked up by clip name, and
 * clip lists by a key built from mission and level IDs. Both lookups use the dictionary indexer,
 * so a name or key missing from the tables throws KeyNotFoundException instead of returning null.
 */
using System.Collections.Generic;

/// <summary>
/// 剧情动画片段属性
/// </summary>
public class DramaAnimClipAttr {
	/// <summary>
	/// 开始淡入
	/// </summary>
	public float startFadein;
	/// <summary>
	/// 淡入维持时间
	/// </summary>
	public float fadeinSustain = 0.5f;
	/// <summary>
	/// 开始淡出
	/// </summary>
	public float startFadeout = 7.5f;
	/// <summary>
	/// 淡出维持时间
	/// </summary>
	public float fadoutSustain = 0.5f;
	/// <summary>
	/// 开始展示消息队列
	/// </summary>
	public float startDisplayMsg = 1.5f;

	/// <summary>
	/// Field initializers run before this body, so the defaults above are always overwritten by the
	/// arguments, because the only constructor takes all five values.
	/// </summary>
	public DramaAnimClipAttr (float startFadein, float fadeinSustain, float startFadeout, float fadoutSustain,
	                          float startDisplayMsg)
	{
		this.startFadein = startFadein;
		this.fadeinSustain = fadeinSustain;
		this.startFadeout = startFadeout;
		this.fadoutSustain = fadoutSustain;
		this.startDisplayMsg = startDisplayMsg;
	}

}

/// <summary>
/// 剧情动画片段属性管理者
/// </summary>
public class DramaAnimationClipMgr {

	/// <summary>
	/// 剧情动画片段属性字典
	/// </summary>
	private Dictionary<string, DramaAnimClipAttr> clipAttrDic;
	/// <summary>
	/// NavalBattleEntry动画片断名字列表字典
	/// </summary>
	private Dictionary<string, List<string>> nbEntryClipListDic;

	private static DramaAnimationClipMgr _inst;

	/// <summary>
	/// Both tables are filled before the instance is stored in _inst, so no lookup can reach a null
	/// dictionary.
	/// </summary>
	private DramaAnimationClipMgr()
	{
		InitClipAttr ();
		InitNavalBattleEntryClipList ();
	}

	/// <summary>
	/// 获取剧情动画片段属性管理者单例
	/// </summary>
	/// <value>The inst.</value>
	public static DramaAnimationClipMgr Inst {
		get {
			if(_inst == null)
			{
				_inst = new DramaAnimationClipMgr();
			}
			return _inst;
		}
	}

	void InitClipAttr ()
	{
		clipAttrDic = new Dictionary<string, DramaAnimClipAttr> ();
		// Every clip gets the same timing: fade-in starts at 0 and takes 0.5, fade-out starts at
		// 7.5 and takes 0.5 (ending at 8.0), and messages start at 1.5.
		clipAttrDic ["DramaAnim_a1"] = new DramaAnimClipAttr (0f, 0.5f, 7.5f, 0.5f, 1.5f);
		clipAttrDic ["DramaAnim_a2"] = new DramaAnimClipAttr (0f, 0.5f, 7.5f, 0.5f, 1.5f);
		clipAttrDic ["DramaAnim_a3"] = new DramaAnimClipAttr (0f, 0.5f, 7.5f, 0.5f, 1.5f);
		clipAttrDic ["DramaAnim_b4"] = new DramaAnimClipAttr (0f, 0.5f, 7.5f, 0.5f, 1.5f);
		clipAttrDic ["DramaAnim_b5"] = new DramaAnimClipAttr (0f, 0.5f, 7.5f, 0.5f, 1.5f);
		clipAttrDic ["DramaAnim_b6"] = new DramaAnimClipAttr (0f, 0.5f, 7.5f, 0.5f, 1.5f);
		clipAttrDic ["DramaAnim_c7"] = new DramaAnimClipAttr (0f, 0.5f, 7.5f, 0.5f, 1.5f);
		clipAttrDic ["DramaAnim_c8"] = new DramaAnimClipAttr (0f, 0.5f, 7.5f, 0.5f, 1.5f);
		clipAttrDic ["DramaAnim_c9"] = new DramaAnimClipAttr (0f, 0.5f, 7.5f, 0.5f, 1.5f);
		clipAttrDic ["DramaAnim_c10"] = new DramaAnimClipAttr (0f, 0.5f, 7.5f, 0.5f, 1.5f);
		clipAttrDic ["DramaAnim_d1"] = new DramaAnimClipAttr (0f, 0.5f, 7.5f, 0.5f, 1.5f);
		clipAttrDic ["DramaAnim_d2"] = new DramaAnimClipAttr (0f, 0.5f, 7.5f, 0.5f, 1.5f);
		clipAttrDic ["DramaAnim_d3"] = new DramaAnimClipAttr (0f, 0.5f, 7.5f, 0.5f, 1.5f);
	}

	void InitNavalBattleEntryClipList ()
	{
		nbEntryClipListDic = new Dictionary<string, List<string>> ();

		//1-1 1-2 1-3
		var list1 = new List<string> (){
			"DramaAnim_a1",
			"DramaAnim_a2",
			"DramaAnim_a3"
		};
		//2-1 2-2 2-3
		var list2 = new List<string> (){
            "DramaAnim_b4",
            "DramaAnim_b5",
            "DramaAnim_b6"
		};
		//3-1 3-2 3-3
		var list3 = new List<string> (){
            "DramaAnim_c7",
            "DramaAnim_c8",
            "DramaAnim_c9",
            "DramaAnim_c10"
		};
		//4-1 4-2 4-3
		var list4 = new List<string> (){
			"DramaAnim_d1",
			"DramaAnim_d2",
			"DramaAnim_d3"
		};
		// The three levels of a mission share one list instance, so changing the list reached
		// through one key changes it for the other two keys as well.
		nbEntryClipListDic["NB_1_1"] = list1; 
		nbEntryClipListDic["NB_1_2"] = list1; 
		nbEntryClipListDic["NB_1_3"] = list1; 
		            
		nbEntryClipListDic["NB_2_1"] = list2; 
		nbEntryClipListDic["NB_2_2"] = list2; 
		nbEntryClipListDic["NB_2_3"] = list2; 
		             
		nbEntryClipListDic["NB_3_1"] = list3; 
		nbEntryClipListDic["NB_3_2"] = list3; 
		nbEntryClipListDic["NB_3_3"] = list3; 
		            
		nbEntryClipListDic["NB_4_1"] = list4; 
		nbEntryClipListDic["NB_4_2"] = list4; 
		nbEntryClipListDic["NB_4_3"] = list4; 
	}

	/// <summary>
	/// 获取剧情动画片段属性
	/// </summary>
	/// <returns>The drama anim clip attr.</returns>
	/// <param name="clipName">Clip name.</param>
	public DramaAnimClipAttr GetDramaAnimClipAttr(string clipName)
	{
		return clipAttrDic[clipName];
	}

	/// <summary>
	/// 获取海战入口动画片段名称列表
	/// </summary>
	/// <returns>The naval battle entry clip name list.</returns>
	/// <param name="missionID">Mission I.</param>
	/// <param name="levelID">Level I.</param>
	public List<string> GetNavalBattleEntryClipNameList(int missionID, int levelID)
	{
		// For mission 2 and level 3 the key is "NB_2_3", which gives the b4, b5, b6 list; only
		// missions 1 to 4 with levels 1 to 3 are present.
		var key = "NB_" + missionID + "_" + levelID;
		return nbEntryClipListDic[key];
	}
}
