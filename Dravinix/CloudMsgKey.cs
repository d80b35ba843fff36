/// <summary>
/// The first keys repeat Group.ParameterKey numbers and must keep the same values. The keys defined
/// only here start at 100, clear of ParameterKey's range of 0 to 54.
/// </summary>
public static class CloudMsgKey
{
    public const byte ActorProperties = 0;
    public const byte GroupProperties = 1;

    public const byte NickName = 7;             // [string]
    public const byte GameMode = 47;
    public const byte UserId = 6;

    public const byte Camp = 37;
    public const byte GameVersion = 48;

    public const byte MatchFactor1 = 5;    // 战力
    public const byte MatchFactor2 = 51;    // 真实实力
    public const byte DisplayPosition = 41;     // [double]
    public const byte PlayerId = 52;     // 角色Id

    public const byte SendToChannelTime = 54;   // 发送到world channel 时间


    /// <summary>
    /// Some numbers are skipped, such as 111, 112, 126, 162 and 170. Search the whole program
    /// before reusing one, because a duplicate byte key overwrites another entry in the same table.
    /// </summary>
    public const byte RaceType = 100;           // [int]
    public const byte Level = 101;              // [int]
    public const byte AIId = 102;               // [int]
    public const byte Position = 103;           // [Vector]
    public const byte Rotation = 104;           // [Vector]
    public const byte HP = 105;                 // [float]
    public const byte Damage = 106;             // [float]
    public const byte X2Damage = 107;           // [float]
    public const byte PlayerTag = 108;          // [string]
    public const byte ActorNr = 109;            // [int]
    public const byte ManType = 110;            // [int]
    public const byte DamageSource = 113;       // [string, int]
    public const byte UnitFlag = 116;           // [int]
    public const byte Medal = 118;              // [int]
    public const byte UnitType = 119;           // [int]
    public const byte WeaponId = 120;           // [int]
    public const byte ClientTime = 121;         // [double]
    public const byte TargetInitDistance = 122; // [float]
    public const byte MissileForward = 123;     // [Vector]
    public const byte TargetForward = 124;      // [Vector]
    public const byte IsLeftMissile = 125;      // [bool]
    public const byte IsCannonPressed = 127;    // [bool]
    public const byte CannonLeftTime = 128;     // [float]
    public const byte CannonConsumeCount = 129; // [int]
    public const byte RotateSpeed = 130;        // [Vector]
    public const byte Speed = 131;              // [float]
    public const byte LifeCount = 132;          // [int]
    public const byte ReviveTime = 133;         // [int]
    public const byte UnitProperty = 134;       // [float string]
    public const byte CannonProperty = 135;     // [float string]
    public const byte MissileProperty = 136;    // [float string]
    public const byte FreeMissileProperty = 137;// [float string]
    public const byte FreeCannonProperty = 138;// [float string]
    public const byte MissileGrProperty = 139;  // [float string]
    public const byte Coord = 140;// [int]
    public const byte KillCount = 141; //  击杀数保存    
    public const byte DieCount = 142; //  死亡数   
    public const byte Score = 143; //  分数  
    public const byte FreeMissileGrProperty = 144;// [float string] 
    public const byte DecoyProperty = 145; // [float string]

    public const byte TotalLifeCount = 146;// [int]
    public const byte Terrain = 147;// [int]
    public const byte IsInOvertime = 148;// [bool]
    public const byte RedScore = 149;
    public const byte BlueScore = 150;
    public const byte GameTime = 151;// [int]
    /// <summary>
    /// Mixed tabs and spaces in this class are harmless. Only the byte values matter to anyone
    /// reading the messages.
    /// </summary>
    public const byte OvertimeTime = 152;	// [int]
    public const byte MissionId = 153; // [int]
    public const byte CannonFireId = 154;// [ int ] 开炮唯一标示
    public const byte MissileFireId = 155;// [ int ] 放导弹唯一标示
    public const byte UniqueIndex = 156;// [ int ] IGameMsg Index
    public const byte NeedResponse = 157;// [ bool ] 是否需要响应 BattleMsg包用
    public const byte EventCode = 158;// [ byte ]   事件码
    public const byte Sequence = 159;   //RPC调用序列号
    public const byte PlaneIds = 160;    //携带的飞机列表 ,没有装备为-1
    public const byte DecoyId = 161; // 诱饵Id
    public const byte CannonId = 163; // 炮Id
    public const byte MissileId = 164; // 导弹Id
    public const byte UserAvatar = 165;	// [uint]
    public const byte TeamName = 166;	// [string]
    public const byte TeamAvatar = 167;	// [uint]
    public const byte LoadingState = 168;//[ ]
    public const byte GameMsg = 169;// [ byte[] ] 

    public const byte DebugKey = 171;// [ byte[] ] 
    public const byte DebugVal = 172;// [ byte[] ] 

    public const byte FireId = 173;// [ int ] 攻击唯一标示
    public const byte MissileGrId = 174;// [ int ] 点射导弹Id

    public const byte Url = 175; // [string] 
    public const byte Platform = 176; // [string]
    public const byte Region = 177; // [string]
    public const byte Channel = 178; // [string] 渠道
    public const byte DatabaseId = 179; // [string] 数据库名称

    public const byte DamageReduce = 181;

    public const byte DiffHP = 182;    // [double] 需要服务器校准的单位总血量
    public const byte Deadly = 183;  //[bool] 受到伤害时是否是致命伤害

    public const byte Technology = 184;// [TechVertor] 
    public const byte Equipment = 185;// [Equipment] 
    public const byte Premium = 186;// [Premium]
    public const byte Weapon = 187;// Attrir

    public const byte CoatIds = 188; //要使用的涂装们 ,没装为 -1

    // 战斗结果相关
    public const byte RoundIndex = 189;  //第几回合/局
    public const byte RedScoreThisRound = 190;// 此回合红方得分
    public const byte BlueScoreThisRound = 191;// 此回合蓝方得分

    public const byte MissileGrFireId = 192;// [ int ] 点射导弹发射Id

    public const byte AssistCount = 193;

    public const byte TotalDamage = 194;

    public const byte TeamId = 195; // [Int]
    public const byte TotalHP = 196;//[float]
    public const byte IsPlayer = 197; // [bool] AI是否指定为玩家
    public const byte BindScore = 198; //[int] 是否捆绑服务器积分规则

    public const byte CommandId = 199;

    public const byte BattleFlag = 202;	//丢 拿到战旗的事件

    public const byte AIIds = 203; // [int] 客户端发送AI Ids达到AI走进营地后自动停止

    public const byte DecoyFireId = 204; //诱饵的开火唯一IDs

    public const byte ColorSmokeId = 205;

    public const byte DebugInfo = 206; //DebugInfo

    public const byte HashCode = 207; //飞机HashCode，用于生成km和导弹的唯一ID

    public const byte AttackerHashCode = 208; //攻击者的HashCode

    public const byte TargetHashCode = 209; //被攻击者的HashCode

    public const byte GroupAutoStart = 210; //群组满人自动开始

    public const byte PlayEntry = 211;

    public const byte CreatUserId = 212; //创建群组的用户ID

    public const byte ColorSmokeReleaseResult = 213; //释放彩烟的效果，成功失败

    public const byte DieTime = 214; //Die时的服务器时间

    public const byte CaptureFlagCount = 215; // 攻击旗帜的次数

    public const byte ReturnFlagCount = 216; //成功返还旗帜的次数

    public const byte CompleteCaptureFlagCount = 217;

    public const byte FreeDecoyProperty = 218;// [ int ] 
    public const byte ClientTimestamp = 219;// [ double ] 
    public const byte IsVip = 220; // [ bool ] 


    public const byte ColliderSize = 221;

    //兼容性相关
    public const byte VersionCode = 222; // [ int ] 

    public const byte Ping = 223; // [ int ] 

    /// <summary>
    /// ServerTimestamp at 224 is the highest key. That leaves 225 to 255, 31 values, before the
    /// byte range runs out.
    /// </summary>
    public const byte ServerTimestamp = 224; // [ long ] 

}
