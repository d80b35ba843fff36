/*
 * Keeps the fight clock as a component that is found or created on first use. Timing or ReTiming
 * starts a once-per-second coroutine that advances gameTime and recomputes displayTime. The clock
 * counts up when there is no limit and counts down to zero when there is one. SetPvpBeginTime
 * starts a separate PvP loop that takes elapsed time from Photon server time, or from the local
 * real-time clock when offline. That loop then overwrites the same gameTime and displayTime fields
 * while PvpController reports fighting.
 */
using UnityEngine;
using Dravinix;
using System.Collections;

public class FightTimeMgr : MonoBehaviour
{

    private static FightTimeMgr _instance = null;
    /// <summary>
    /// Falls back to creating a new GameObject when none exists in the scene; AddComponent runs
    /// Awake, which also assigns _instance.
    /// </summary>
    public static FightTimeMgr Inst
    {
        get
        {
			if(_instance == null)
			{
                _instance = FindObjectOfType(typeof(FightTimeMgr)) as FightTimeMgr;
                
				if (_instance == null)
				{
                    GameObject obj = new GameObject("FightTimeMgr");
                    _instance = obj.AddComponent<FightTimeMgr>();
				}
			}
            return _instance;
        }
    }

    /// <summary>
    /// 比赛流逝时间（秒）
    /// </summary>
    private float gameTime = 0.0f;
    public float GameTime
    {
        get { return gameTime; }
    }

    /// <summary>
    /// 根据剩余时间显示的时间，方便计时结束内做出一些处理
    /// </summary>
    private float displayTime = 0.0f;
    public float DisplayTime
    {
        get { return displayTime; }
    }

    /// <summary>
    /// 计时是否正常
    /// </summary>
    private bool timing = false;

    /// <summary>
    /// Any value at or below zero means no limit, so the clock counts up and IsTimeOut stays false.
    /// </summary>
    private float limitTime = -1f;

    private double pvpBeginPhotonTime = 0; //pvp开始的时间
    private float pvpBeginGameTime = 0; // 没网络时候的开始时间
    /// <summary>
    /// Seeded once from network-based elapsed time, then advanced by one per tick, so it follows
    /// the local tick count rather than the server clock.
    /// </summary>
    private float pvpPassTimeLocal = 0;
    private float pvpPassTime = 0;
    public float PvpPassTimeLocal { get { return pvpPassTimeLocal; } }
    public float PvpPassTime {  get { return pvpPassTime; } }
    void Awake()
    {
        _instance = this;
    }

    void OnDestroy()
    {
        _instance = null;
    }

    /// <summary>
    /// 开始无上限计时
    /// </summary>
    public void Timing()
    {
        Timing(-1);
    }

    /// <summary>
    /// 开始有上限计时
    /// </summary>
    public void Timing(float limitTime)
    {
        timing = true;

        this.limitTime = limitTime;

        gameTime = 0.0f;

        CalcDisplayTime();

        this.StopCoroutine("Timing_Ienum");
        this.StartCoroutine("Timing_Ienum");
    }

    /// <summary>
    /// 重新计时
    /// </summary>
    public void ReTiming(float limitTime)
    {
        // Extends from the current elapsed time: with gameTime 30 and limitTime 60 the new limit
        // is 90, and displayTime becomes 60.
        if (timing)
        {
            this.limitTime = gameTime + limitTime;

            CalcDisplayTime();

            this.StopCoroutine("Timing_Ienum");
            this.StartCoroutine("Timing_Ienum");
        }
    }

    public void SetPvpBeginTime(double photonTime)
    {
        MyDebug.Debug.Log("SetPvpBeginTime<<<<" + photonTime);
        pvpBeginPhotonTime = photonTime;
        pvpBeginGameTime = Time.realtimeSinceStartup;
        this.StartCoroutine("PvpTiming");
    }

    /// <summary>
    /// 停止计时
    /// </summary>
    public void StopTiming()
    {
        timing = false;
    }

    /// <summary>
    /// 计时器结束
    /// </summary>
    /// <returns></returns>
    public bool IsTimeOut()
    {
        if (limitTime > 0.0f
            && gameTime >= limitTime)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 计时器计算
    /// </summary>
    /// <returns></returns>
    IEnumerator Timing_Ienum()
    {
        // StopTiming ends this loop at its next check, after the current one-second wait.
        while (timing)
        {
            // Time is frozen while BattleManager reports a movie; with no BattleManager it always
            // advances.
            if (BattleManager.Inst != null)
            {
                if (!BattleManager.Inst.IsInMovie)
                {
                    gameTime += 1.0f;
                }
            }
            else
            {
                gameTime += 1.0f;
            }

            CalcDisplayTime();

            yield return new WaitForSeconds(1);
        }
    }



    IEnumerator PvpTiming()
    {
        int fullTime = 0;
        // Match length in seconds is 150 for 1v1 and 180 for 2v2; in other modes it is 0.
        if (MonoSingleton<BeforeGameInfo>.inst.GameMode == GameModes.PHOTON_VER_1V1)
        {
            fullTime = 150;
        }
        else if (MonoSingleton<BeforeGameInfo>.inst.GameMode == GameModes.PHOTON_VER_2V2)
        {
            fullTime = 180;
        }
        float intervalRecordTime = Time.realtimeSinceStartup;
        pvpPassTimeLocal = 0;
        pvpPassTime = 0;
        while (true)
        {
            // Polls each frame and does the work only once a full real-time second has passed
            // since the last tick.
            if (Time.realtimeSinceStartup - intervalRecordTime < 1)
            {
                yield return null;
                continue;
            }

            intervalRecordTime = Time.realtimeSinceStartup;
            float passTime = 0;
            if (PhotonNetwork.offlineMode || !PhotonNetwork.connected)
            {
                passTime = Time.realtimeSinceStartup - pvpBeginGameTime;
            }
            else
            {
                passTime = (float)(PhotonNetwork.time - pvpBeginPhotonTime);
            }
            // A first reading of exactly zero leaves this at zero, so the next tick seeds it
            // again.
            if (pvpPassTimeLocal == 0)
            {
                pvpPassTimeLocal = passTime;
            }
            else
            {
                ++pvpPassTimeLocal;
            }
            pvpPassTime = passTime;
            if (PvpController.Inst.IsFighting)
            {
                // For 1v1 with passTime 40.5, displayTime becomes 109.5 and gameTime becomes 40.5.
                displayTime = fullTime - passTime;
                gameTime = Mathf.Clamp(passTime, 0, fullTime);
                PvpController.Inst.OnUpdateShowTime(displayTime);
            }
            // Reads displayTime even when not fighting, in which case it uses the last value
            // written by either timer.
            if (displayTime <= 0)
            {
                break;
            }
        }
    }

    /// <summary>
    /// 计算显示的时间
    /// </summary>
    private void CalcDisplayTime()
    {
        if (limitTime > 0.0f)
        {
            displayTime = limitTime - gameTime;
        }
        else
        {
            displayTime = gameTime;
        }

        // For example, limit 90 and gameTime 95 show 0 rather than -5.
        if (displayTime < 0.0f)
        {
            displayTime = 0.0f;
        }
    }
}
