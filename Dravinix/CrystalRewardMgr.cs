/*
 * Loads crystal reward settings for each game mode from an XML config and returns them by mode,
 * along with a small per-plane probability offset table. LoadConfig reads the root's param element
 * and turns each of eight named children into a CrystalRewardParam through ParseElement. It then
 * rebuilds the offset table with ResetProbAdd. GetPara maps a GameModes value to one loaded set,
 * and GetProbAdd reads the offset table; both return a neutral value when nothing matches.
 */
using MiniJSON;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;

/// <summary>
/// 生物晶体奖励数据
/// </summary>
public class CrystalRewardMgr : DataMgrSingleton<CrystalRewardMgr>
{
    /// <summary>
    /// 生存模式：折线图 任务模式：直线图（5波） 飞机竞速模式（按每关卡时间分段）
    /// </summary>
    private CrystalRewardParam survivalParam;

    public CrystalRewardParam SurvivalParam
    {
        get { return survivalParam; }
    }

    /// <summary>
    /// BOSS模式普通关卡
    /// </summary>
    private CrystalRewardParam bossOrdinaryParam;

    public CrystalRewardParam BossOrdinaryParam
    {
        get { return bossOrdinaryParam; }
    }

    /// <summary>
    /// BOSS模式BOSS关卡
    /// </summary>
    private CrystalRewardParam bossBossParam;

    public CrystalRewardParam BossBossParam
    {
        get { return bossBossParam; }
    }

    /// <summary>
    /// 加农炮模式BOSS关卡
    /// </summary>
    private CrystalRewardParam cannonOnlyParam;

    public CrystalRewardParam CannonOnlyParam
    {
        get { return cannonOnlyParam; }
    }

    /// <summary>
    /// 对战模式（最终奖励，需乘于波次系数，直线型 10波）
    /// </summary>
    private CrystalRewardParam duelParam;

    public CrystalRewardParam DuelParam
    {
        get { return duelParam; }
    }

    /// <summary>
    /// 乱斗模式
    /// </summary>
    private CrystalRewardParam scuffleParam;

    public CrystalRewardParam ScuffleParam
    {
        get { return scuffleParam; }
    }

    /// <summary>
    /// 对战V2-pvp1
    /// </summary>
    private CrystalRewardParam pvp1Param;

    public CrystalRewardParam Pvp1Param
    {
        get { return pvp1Param; }
    }

    /// <summary>
    /// 对战V2-pvp2
    /// </summary>
    private CrystalRewardParam pvp2Param;

    public CrystalRewardParam Pvp2Param
    {
        get { return pvp2Param; }
    }

    /// <summary>
    /// The file is parsed as XML. Each of the eight children under param must exist and carry prob,
    /// amount and limit attributes; if one is missing, the Element or .Value access hits null. A
    /// reload replaces every parameter object instead of editing it.
    /// </summary>
    protected override void LoadConfig()
    {
        string jsonData = ConfigDataHelper.ReadFileContent("crystalRewardParam");
        XDocument doc = XDocument.Parse(jsonData);
        XElement el = doc.Root.Element("param");
        this.ParseElement(el.Element("survival"), ref this.survivalParam);
        this.ParseElement(el.Element("boss_ordinary"), ref this.bossOrdinaryParam);
        this.ParseElement(el.Element("boss_boss"), ref this.bossBossParam);
        this.ParseElement(el.Element("cannonOnly"), ref this.cannonOnlyParam);
        this.ParseElement(el.Element("duel"), ref this.duelParam);
        this.ParseElement(el.Element("scuffle"), ref this.scuffleParam);
        this.ParseElement(el.Element("pvp1"), ref this.pvp1Param);
        this.ParseElement(el.Element("pvp2"), ref this.pvp2Param);

        // This runs after parsing, so every load leaves the offset table in the same hard-coded
        // state.
        this.ResetProbAdd();
    }

    /// <summary>
    /// 每架飞机有自己的概率偏移，为了解决循环配置的问题，强行修改飞机的概率值
    /// </summary>
    private Dictionary<string, float[]> probAdd = new Dictionary<string, float[]>();

    /// <summary>
    /// The table is cleared first so repeated loads don't stack entries. The one plane listed gets
    /// 0.8 at index 0 and 0 at indexes 1 and 2.
    /// </summary>
    private void ResetProbAdd()
    {
        this.probAdd.Clear();
        this.probAdd["FA-Y37"] = new float[] { 0.8f, 0, 0 };
    }

    /// <summary>
    /// Each attribute is a comma-separated list; for example, prob "0.5,0.3" gives [0.5, 0.3].
    /// Probabilities use the invariant culture, so a dot is always the decimal separator. Amount
    /// and limit are parsed as integers with the current culture. The three arrays may differ in
    /// length, and nothing here checks them against each other.
    /// </summary>
    private void ParseElement(XElement element, ref CrystalRewardParam item)
    {
        string[] probs = element.Attribute("prob").Value.Split(',');
        string[] amount = element.Attribute("amount").Value.Split(',');

        float[] arrProb = new float[probs.Length];
        int[] arrAmount = new int[amount.Length];
        for (int i = 0; i < probs.Length; i++)
        {
            arrProb[i] = float.Parse(probs[i], CultureInfo.InvariantCulture);
        }
        for (int i = 0; i < amount.Length; i++)
        {
            arrAmount[i] = int.Parse(amount[i]);
        }

        string[] limit = element.Attribute("limit").Value.Split(',');
        int[] arrLimit = new int[limit.Length];
        for (int i = 0; i < limit.Length; i++)
        {
            arrLimit[i] = int.Parse(limit[i]);
        }

        item = new CrystalRewardParam(arrProb, arrAmount, arrLimit);
    }

    /// <summary>
    /// BOSS mode gets the boss-level set, not the ordinary-level one. TUTORIAL and any mode not
    /// listed return null, so callers must handle null.
    /// </summary>
    public CrystalRewardParam GetPara(GameModes gameMode)
    {
        CrystalRewardParam param = null;

        switch (gameMode)
        {
            case GameModes.SURVIVAL:
                param = this.survivalParam;
                break;
            case GameModes.DUEL:
                param = this.duelParam;
                break;
            case GameModes.BOSS:
                param = this.bossBossParam;
                break;
            case GameModes.CANNON_ONLY:
                param = this.cannonOnlyParam;
                break;
            case GameModes.SCUFFLE:
                param = this.scuffleParam;
                break;
            case GameModes.TUTORIAL:
                break;
            case GameModes.PHOTON_VER_1V1:
                param = this.pvp1Param;
                break;
            case GameModes.PHOTON_VER_2V2:
                param = this.pvp2Param;
                break;
        }

        return param;
    }

    /// <summary>
    /// Returns 0 when the plane has no entry or idx is at or past the end of its array. With the
    /// table from ResetProbAdd, that plane gives 0.8 at idx 0 and 0 at idx 3.
    /// </summary>
    public float GetProbAdd(string planeName, int idx)
    {
        float v = 0;
        if (this.probAdd.ContainsKey(planeName))
        {
            float[] arr = this.probAdd[planeName];
            if (null != arr && arr.Length > idx)
                v = arr[idx];
        }

        return v;
    }
}
