/*
 * Pre-renders glyphs into the dynamic fonts behind two UIFont references. At Start it requests the
 * language's "Ascaii" character string, at size 120 in the extra-bold font and 60 in the bold
 * font. CacheFontForMission requests the subtask texts of the current naval battle mission at size
 * 60 in the bold font.
 */
using UnityEngine;

public class FontManager : MonoSingleton<FontManager> {

    public UIFont			fakeFont_ExtraBold;
	public UIFont			fakeFont_Bold;

	void Start()
	{
		// Both fonts must be assigned; otherwise an error is logged and no characters are
		// requested.
		if(fakeFont_Bold == null || fakeFont_ExtraBold == null)
		{
			MyDebug.Debug.LogError("Fake font is null");
			return;
		}

        RequestFontTexture();
	}

    /// <summary>
    /// 根据语言，请求对应字符在字体里对应的字符贴图
    /// </summary>
    public void RequestFontTexture()
    {
        string reqChar = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Ascaii");
        fakeFont_ExtraBold.dynamicFont.RequestCharactersInTexture(reqChar, 120);
        fakeFont_Bold.dynamicFont.RequestCharactersInTexture(reqChar, 60);
    }

    /// <summary>
    /// Requests the glyphs of the subtask texts of the naval battle mission about to be flown.
    /// </summary>
    public void CacheFontForMission()
    {
        // The mission comes from BeforeGameInfo, and its level from NavalBattleRecordMgr; both
        // pick which subtask texts are looked up.
        int missionID = MonoSingleton<BeforeGameInfo>.inst.missionIndex;
        int level = NavalBattleRecordMgr.Inst.GetMissionLevel(missionID);
        var levelBean = DataMgrSingleton<NavalBattleDataMgr>.Inst.GetNavalBattleLevelBean(missionID, level);
        var reqChar = new System.Text.StringBuilder();
        // Subtask indexes run from 1 to SubtaskCnt inclusive, and all texts are joined into one
        // request.
        for (int i = 1; i <= levelBean.SubtaskCnt; i++)
        {
            reqChar.Append(DataMgrSingleton<NavalBattleDramaTxtMgr>.Inst.GetSubtaskTxt(missionID, level, i));
        }
        fakeFont_Bold.dynamicFont.RequestCharactersInTexture(reqChar.ToString(), 60);
    }

	public override void Release ()
	{
	}
}
