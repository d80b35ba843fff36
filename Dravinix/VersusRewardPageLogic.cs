/*
 * Computes and displays end-of-match PvP rewards. While the match runs, AddTime counts scaled
 * seconds, and each "ApplyResult" message adds per-kill rewards in 1v1 and 2v2 modes. When
 * Show(true) is called, Init decides the outcome from the two camps' kill counts and adds
 * mode-based rewards on top of the kill rewards. It then writes everything into the
 * VersusRewardPage data context that Awake bound to the view, and Show pauses the game by setting
 * Time.timeScale to 0.
 */
using UnityEngine;
using EZData;

public class VersusRewardPageLogic : MonoBehaviour
{
    #region Field
    public NguiRootContext View;
    public RootVersusRewardPage root;
    private VersusRewardPage versusRewardPage = new VersusRewardPage();

    private float gameTime;
    // Reward Value
    private float rewardExp;
    private int rewardCash;
    private int rewardVsPoint;
    // Bonus Value
    private int myDeaths;
    private int myCampKills;
    private int enemyCampKills;
    private int enemyCampDeaths;
    private VersusResult versusResult;
    /// <summary>
    /// Outcome bonus set by GetKillsAndEnemyDeaths: 10 for a win, 5 for a tie, -5 for a loss; the
    /// reward formulas scale it.
    /// </summary>
    private int Y;
    private int X;
    #endregion

    #region Unity

    private void Awake()
    {
        root = new RootVersusRewardPage(MonoSingleton<LocalizationController>.inst.local, versusRewardPage);
        View.SetContext(root);
    }

    private void Start()
    {
        Messenger<string, string>.AddListener("ApplyResult", KillOneEnemy);
        // Ticks once per scaled second; once Show sets timeScale to 0 the count stops, which
        // freezes the reported game time.
        InvokeRepeating("AddTime", 0, 1);
    }

    void OnDestroy()
    {
        Messenger<string, string>.RemoveListener("ApplyResult", KillOneEnemy);
    }

    #endregion


    private void AddTime()
    {
        gameTime++;
    }

    private void Init()
    {
        GetReward();
        if (versusResult == VersusResult.win)
            versusRewardPage.VictoryLabel = "VICTORY";
        else if (versusResult == VersusResult.lose)
            versusRewardPage.VictoryLabel = "LOSE";
        else
            versusRewardPage.VictoryLabel = "TIE";

        versusRewardPage.Score = myCampKills + "  :  " + enemyCampKills;
        versusRewardPage.GameTime = Utils.SecondToMinSecFormate(gameTime);
        versusRewardPage.Vspoint = rewardVsPoint;
        versusRewardPage.Xp = rewardExp;
        versusRewardPage.Cash = rewardCash;
    }


    // save my kill and enemy death
    private void GetKillsAndEnemyDeaths()
    {
        if (myCampKills > enemyCampKills)
        {
            versusResult = VersusResult.win;
            Y = 10;
        }
        else if (myCampKills == enemyCampKills)
        {
            versusResult = VersusResult.tie;
            Y = 5;
        }
        else
        {
            versusResult = VersusResult.lose;
            Y = -5;
        }
    }

    // if gamemode is GC
    private void GetGCReward()
    {
        rewardCash += (int)(30 + 40 * enemyCampDeaths + 4 * Y);
        rewardExp += 75;
        rewardVsPoint += (int)(10 - myDeaths + X);

    }

    // if gamemode is 1v1
    private void Get1v1Reward()
    {
        // With Y=10, a 1v1 win adds 60 cash and 75 exp; with Y=-5, a loss adds 0 cash and 0 exp.
        rewardCash += (int)(20 + 4 * Y);
        rewardExp += 25 + 5 * Y;
        rewardVsPoint += (int)(10 - myDeaths + X);
    }

    // if gamemode is 2v2
    private void Get2v2Reward()
    {
        // 2v2 gives a flat 10 cash, and VS points fall by one for each of your own deaths.
        rewardCash += 10;
        rewardExp += 25 + 5 * Y;
        rewardVsPoint += (int)(-myDeaths);
    }


    private void KillOneEnemy(string attackName, string antiName)
    {
        //用户信息由 PvpController来代为管理
        PlayerInfo attackInfo = PvpController.Inst.GetPlayerInfo(UserProfile.inst.id.ToString());
        // The attacker's level is the local user's, looked up by their id.
        PlayerInfo antiInfo = PvpController.Inst.GetPlayerInfo(antiName);


        if (MonoSingleton<BeforeGameInfo>.inst.gameMode == GameModes.PHOTON_VER_1V1 ||
            MonoSingleton<BeforeGameInfo>.inst.gameMode == GameModes.PHOTON_VER_2V2)
        {
            // 战胜更低等级的玩家
            if (attackInfo.level - antiInfo.level > 4)
            {
                // Example: an attacker at level 10 against level 5 has a gap of 5, which is over
                // 4, so the kill gives 15 exp and 30 cash. Against level 14 the victim is 4
                // higher, which is over 3, so it gives 25 exp and 50 cash. Gaps inside that band
                // give 20 exp and 40 cash.
                rewardExp += 15;
                rewardCash += 30;
            }
            // 战胜更高等级的玩家
            else if (antiInfo.level - attackInfo.level > 3)
            {
                rewardExp += 25;
                rewardCash += 50;
            }
            else
            {
                rewardExp += 20;
                rewardCash += 40;
            }

            // VS points per kill: 2 in 1v1, 3 in 2v2.
            if (MonoSingleton<BeforeGameInfo>.inst.gameMode == GameModes.PHOTON_VER_1V1)
                rewardVsPoint += 2;
            else if (MonoSingleton<BeforeGameInfo>.inst.gameMode == GameModes.PHOTON_VER_2V2)
                rewardVsPoint += 3;
        }
    }

    //计算胜利和失败的奖励
    private void GetReward()
    {
        GetKillsAndEnemyDeaths();
        // Other modes get no mode-based rewards here, though the outcome and the label are still
        // set.
        if (MonoSingleton<BeforeGameInfo>.inst.gameMode == GameModes.PHOTON_VER_1V1)
        {
            Get1v1Reward();
        }
        else if (MonoSingleton<BeforeGameInfo>.inst.gameMode == GameModes.PHOTON_VER_2V2)
        {
            Get2v2Reward();
        }
    }

    public void Show(bool isShow)
    {
        //初始化当前页面
        if (isShow)
            Init();

        //播放胜利和失败动作
        gameObject.SendMessage("Play", isShow);

        if (isShow)
            Time.timeScale = 0;
    }
}

public enum VersusResult
{
    win,
    lose,
    tie,
}
