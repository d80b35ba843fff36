/*
 * Collects the statistics and rewards of one fight: kill counts, boss kills, experience, gold,
 * diamonds, power items, waves, crits, PvP points and results. Most counters are stored through
 * Utils.EncodeInt and read back through Utils.DecodeInt, so every public or private accessor works
 * on decoded ints while the double-underscore fields hold the encoded form. Each Add method
 * decodes the current total, adds to it and re-encodes it. Experience and gold gains may first be
 * multiplied by an active premium, and experience gains also recompute the level the player will
 * reach. Changing KillEnemyNum notifies listeners through the messenger.
 */
using CYBEVIO;

public class FightStatusDataMgr : MonoSingleton<FightStatusDataMgr>
{
    /// <summary>
    /// Stays 0 until AddRewardExp runs, which is the only place nextLevel is assigned.
    /// </summary>
    public int NextLevel
    {
        get
        {
            return this.nextLevel;
        }
    }

    public int PlayerKilledCnt
    {
        get
        {
            return this.playerKilledCnt;
        }
        set
        {
            this.playerKilledCnt = value;
        }
    }

    /// <summary>
    /// Writing kills directly updates the value without the "RefeshKills" broadcast that
    /// KillEnemyNum sends.
    /// </summary>
    public int kills
    {
        get
        {
            return Utils.DecodeInt(this.__kills);
        }
        set
        {
            this.__kills = Utils.EncodeInt(value);
        }
    }

    public int killsBoss
    {
        get
        {
            return Utils.DecodeInt(this.__killsBoss);
        }
        set
        {
            this.__killsBoss = Utils.EncodeInt(value);
        }
    }

    /// <summary>
    /// Private so rewards only grow through the Add methods; each += here is a decode, add and
    /// re-encode round trip.
    /// </summary>
    private int rewardExp
    {
        get
        {
            return Utils.DecodeInt(this.__rewardExp);
        }
        set
        {
            this.__rewardExp = Utils.EncodeInt(value);
        }
    }

    private int rewardGold
    {
        get
        {
            return Utils.DecodeInt(this.__rewardGold);
        }
        set
        {
            this.__rewardGold = Utils.EncodeInt(value);
        }
    }

    private int rewardDiamond
    {
        get
        {
            return Utils.DecodeInt(this.__rewardDiamond);
        }
        set
        {
            this.__rewardDiamond = Utils.EncodeInt(value);
        }
    }

    private int rewardPowerFragment
    {
        get
        {
            return Utils.DecodeInt(this.__rewardPowerFragment);
        }
        set
        {
            this.__rewardPowerFragment = Utils.EncodeInt(value);
        }
    }

    private int rewardPowerShard
    {
        get
        {
            return Utils.DecodeInt(this.__rewardPowerShard);
        }
        set
        {
            this.__rewardPowerShard = Utils.EncodeInt(value);
        }
    }

    private int rewardPowerCrystal
    {
        get
        {
            return Utils.DecodeInt(this.__rewardPowerCrystal);
        }
        set
        {
            this.__rewardPowerCrystal = Utils.EncodeInt(value);
        }
    }

    private int maxWave
    {
        get
        {
            return Utils.DecodeInt(this.__maxWave);
        }
        set
        {
            this.__maxWave = Utils.EncodeInt(value);
        }
    }

    private int survialExtraCrystal
    {
        get
        {
            return Utils.DecodeInt(this.__survialExtraCrystal);
        }
        set
        {
            this.__survialExtraCrystal = Utils.EncodeInt(value);
        }
    }

    private int criCnt
    {
        get
        {
            return Utils.DecodeInt(this.__criCnt);
        }
        set
        {
            this.__criCnt = Utils.EncodeInt(value);
        }
    }

    /// <summary>
    /// The old value is read before the write so listeners hear only real changes: going from 5 to
    /// 5 sends nothing, while going from 5 to 6 broadcasts 6.
    /// </summary>
    public int KillEnemyNum
    {
        get
        {
            return this.kills;
        }
        set
        {
            int num = this.kills;
            this.kills = value;
            if (num != value)
            {
                this.BroadcastRefeshKills();
            }
        }
    }

    public int VsPoint
    {
        get
        {
            return Utils.DecodeInt(this.__vsPoint);
        }
        set
        {
            this.__vsPoint = Utils.EncodeInt(value);
        }
    }

    public int RewardExp
    {
        get
        {
            return this.rewardExp;
        }
    }

    public int RewardGold
    {
        get
        {
            return this.rewardGold;
        }
    }

    public int RewardDiamond
    {
        get
        {
            return this.rewardDiamond;
        }
    }

    public int RewardPowerFragment
    {
        get
        {
            return this.rewardPowerFragment;
        }
    }

    public int RewardPowerShard
    {
        get
        {
            return this.rewardPowerShard;
        }
    }

    public int RewardPowerCrystal
    {
        get
        {
            return this.rewardPowerCrystal;
        }
    }

    public int MaxWave
    {
        get
        {
            return this.maxWave;
        }
    }

    public int SurvialExtraCrystal
    {
        get
        {
            return this.survialExtraCrystal;
        }
    }

    /// <summary>
    /// Unlike the neighbouring counters, this wave number, the two scores and the PvP result are
    /// kept as plain fields.
    /// </summary>
    public int SurvialNewGetCrystalWave
    {
        get
        {
            return this.survialNewGetCrystalWave;
        }
        set
        {
            this.survialNewGetCrystalWave = value;
        }
    }

    public int CriCnt
    {
        get
        {
            return this.criCnt;
        }
        set
        {
            this.criCnt = value;
        }
    }

    public int TeammateScore
    {
        get
        {
            return this.teammateScore;
        }
        set
        {
            this.teammateScore = value;
        }
    }

    public int OpponentScore
    {
        get
        {
            return this.opponentScore;
        }
        set
        {
            this.opponentScore = value;
        }
    }

    public PvpResult PvpResult
    {
        get
        {
            return this.pvpResult;
        }
        set
        {
            this.pvpResult = value;
        }
    }

    public void AddRewardExp(int addValue)
    {
        // The multiplier is applied only when the premium snapshot has experience enabled and a
        // matching premium exists; otherwise the gain is added unchanged. The multiplier is cast
        // to int before multiplying, so a gain of 50 with an affect of 2 becomes 100.
        if (PremiumRecordMgr.Inst.Snapshot.xp)
        {
            Premium premium = DataMgrSingleton<PremiumDataMgr>.Inst.GetPremium(PremiumType.Exp);
            if (premium != null)
            {
                addValue *= (int)premium.affect;
            }
        }
        this.rewardExp += addValue;
        // The level is computed from the profile's experience plus everything earned in this fight
        // so far, not only this increment. For example, 900 profile experience plus 150 fight
        // experience looks up the level for 1050.
        this.nextLevel = DataMgrSingleton<ExpDataMgr>.Inst.GetLevel(UserProfile.inst.Exp + this.rewardExp);
        // The flag is only ever set here and is not cleared by this class.
        if (UserProfile.inst.Level < this.nextLevel)
        {
            FightFinishPageController.Inst.hasLevelUpPage = true;
        }
    }

    public void AddRewardGold(int addValue)
    {
        // Same premium rule as experience, using the gold snapshot flag and the gold premium.
        if (PremiumRecordMgr.Inst.Snapshot.gold)
        {
            Premium premium = DataMgrSingleton<PremiumDataMgr>.Inst.GetPremium(PremiumType.Gold);
            if (premium != null)
            {
                addValue *= (int)premium.affect;
            }
        }
        this.rewardGold += addValue;
    }

    /// <summary>
    /// Diamonds and the power item rewards below are added as given, with no premium multiplier.
    /// </summary>
    public void AddRewardDiamond(int addValue)
    {
        this.rewardDiamond += addValue;
    }

    public void AddRewardPowerFragment(int addValue)
    {
        this.rewardPowerFragment += addValue;
    }

    public void AddRewardPowerShard(int addValue)
    {
        this.rewardPowerShard += addValue;
    }

    public void AddRewardPowerCrystal(int addValue)
    {
        this.rewardPowerCrystal += addValue;
    }

    public void AddSurvialExtraCrystal(int addValue)
    {
        this.survialExtraCrystal += addValue;
    }

    /// <summary>
    /// Overwrites the stored wave even if the new value is lower; callers decide whether it is a
    /// maximum.
    /// </summary>
    public void SetMaxWave(int _value)
    {
        this.maxWave = _value;
    }

    /// <summary>
    /// Listeners receive the current decoded kill count as an int under the "RefeshKills" message
    /// name.
    /// </summary>
    public void BroadcastRefeshKills()
    {
        Messenger<int>.Broadcast("RefeshKills", this.kills);
    }

    /// <summary>
    /// Nothing is reset here, so the fight values stay in place after Release is called.
    /// </summary>
    public override void Release()
    {
    }

    private int nextLevel;

    private int playerKilledCnt;

    /// <summary>
    /// Backing fields for the encoded counters start at -1 in their encoded form; what the
    /// accessors return for them before the first write is whatever Utils.DecodeInt yields.
    /// </summary>
    private int __kills = -1;

    private int __killsBoss = -1;

    private int __rewardExp = -1;

    private int __rewardGold = -1;

    private int __rewardDiamond = -1;

    private int __rewardPowerFragment = -1;

    private int __rewardPowerShard = -1;

    private int __rewardPowerCrystal = -1;

    private int __maxWave = -1;

    private int __survialExtraCrystal = -1;

    private int survialNewGetCrystalWave;

    private int __criCnt = -1;

    private int __vsPoint = -1;

    private int teammateScore;

    private int opponentScore;

    private PvpResult pvpResult;
}
