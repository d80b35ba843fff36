using System;
using System.Collections.Generic;

namespace Dravinix
{
    /// <summary>
    /// Application-wide tuning values, filled in through ICfgData.LoadConfig.
    /// </summary>
    public interface IAppCfgData : ICfgData
    {
        /// <summary>
        /// The default value is returned when the key is not present; for reference types the
        /// default of T is null.
        /// </summary>
        T Get<T>(String key, T defaultValue = default(T));

        /// <summary>
        /// 是否显示假子弹
        /// </summary>
        Boolean DisplayFakeBullet { get; }

        /// <summary>
        /// 密集假子弹数量
        /// </summary>
        Int32 FakeBulletCnt { get; }

        /// <summary>
        /// 假子弹前进速度
        /// </summary>
        Int32 FakeBulletSpeed { get; }

        /// <summary>
        /// 假子弹释放最小时间间隔
        /// </summary>
        Single FakeBulletMinItv { get; }

        /// <summary>
        /// 假子弹释放最大时间间隔
        /// </summary>
        Single FakeBulletMaxItv { get; }

        /// <summary>
        /// 假子弹释放随机角度
        /// </summary>
        Int32 FakeBulletRandomArea { get; }

        /// <summary>
        /// 假子弹生命周期
        /// </summary>
        Int32 FakeBulletRange { get; }

        /// <summary>
        /// 大型炮台弹药初速度
        /// </summary>
        Single CannonBatteryBulletSpeed { get; }

        /// <summary>
        /// 场景初始化后，开始播放关卡提示的延时
        /// </summary>
        Single ShowGameModeDelay { get; }

        /// <summary>
        /// 首波玩家停在机场后需要的等待时间
        /// </summary>
        Single FirstWaveWaitTime { get; }

        /// <summary>
        /// 击破一波玩家停在机场后需要的等待时间
        /// </summary>
        Single WaveFixedWaitTime { get; }

        /// <summary>
        /// 起飞后延时开始下一波
        /// </summary>
        Single WaveStartDelayTime { get; }

        /// <summary>
        /// 战斗数据 渐入时间
        /// </summary>
        Single TimeInfoFadein { get; }
        /// <summary>
        /// 战斗数据 渐出时间
        /// </summary>
        Single TimeInfoFadeout { get; }
        /// <summary>
        /// 战斗数据 持续时间
        /// </summary>
        Single TimeInfoSustain { get; }
        /// <summary>
        /// 战斗奖励 渐入时间
        /// </summary>
        Single TimeRewardFadein { get; }
        /// <summary>
        /// 战斗奖励 渐出时间
        /// </summary>
        Single TimeRewardFadeout { get; }
        /// <summary>
        /// 战斗奖励 持续时间
        /// </summary>
        Single TimeRewardSustain { get; }

        /// <summary>
        /// iOS 出场动画结束后 的自动变焦 相机NCP
        /// </summary>
        Single EnterAnimCameraNCP { get; }

        /// <summary>
        /// Android 狙击镜时的相机NCP
        /// </summary>
        Single DfmCameraNCP_Android { get; }

        /// <summary>
        /// iOS 狙击镜时的相机NCP
        /// </summary>
        Single DfmCameraNCP_iOS { get; }

        /// <summary>
        /// 是否开启语言设置
        /// </summary>
        Boolean EnableLanguageSetting { get; }
    }


    /// <summary>
    /// Keeps the battle flags and their bases in sync, one of each per camp.
    /// </summary>
    public interface IBattleFlagContext
    {
        void SyncFlagList(List<BattleFlag> flagList);
        void SyncFlagBaseList(List<BattleFlagBase> flagBaseList);
        /// <summary>
        /// Looked up by Camp; Camp.Null is still a member of the enum.
        /// </summary>
        BattleFlag GetBattleFlag(Camp camp);
        BattleFlagBase GetBattleFlagBase(Camp camp);
        void Clear();
        void UpdateFlag();
    }
}
