/// <summary>
/// PVP战斗记录
/// </summary>
public class PVPFightRecord
{
    public int userID;
    public int myTeamScore;
    public int opponentScore;
    public bool isCloseGame;
    public bool isNetBreak;
    /// <summary>
    /// A true value makes PostUnPostPvpRecord skip the record.
    /// </summary>
    public bool isNormalGame;//标识正常的情况仅仅为初始化
    public int vspoint;
    public bool isAutoJoinRoom; //是否无限匹配

    public PVPFightRecord(int myTeamScore,int opponentScore,bool isCloseGame,bool isNetBreak,bool isNormalGame,int vspoint)
    {
        // Taken from the current profile. A stored record is only posted when this matches the
        // logged-in user.
        this.userID = UserProfile.inst.id;
        this.myTeamScore = myTeamScore;
        this.opponentScore = opponentScore;
        this.isCloseGame = isCloseGame;
        this.isNetBreak = isNetBreak;
        this.isNormalGame = isNormalGame;
        this.vspoint = vspoint;
        // Captured when the record is built. PostLogic uses it to choose between -3 and -1.
        this.isAutoJoinRoom = MonoSingleton<PhotonMatchingManager>.inst.autoJoinRoom;//取得房主自定义属性匹配模式
    }

    public PVPFightRecord(string json)
    {
        // Reads the text that ToString writes, with a space as the separator on both sides.
        Utils.NetStringConstruct(this, json, ' ');
    }

    public override string ToString()
    {
        return Utils.NetToString(this, ' ');
    }
}
