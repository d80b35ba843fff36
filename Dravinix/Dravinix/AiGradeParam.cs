/*
 * Holds tuning values for AI behaviour: weights used when choosing attack targets, and
 * probabilities for using climbs, ACRT, air rudders, early boosting or missile release in given
 * flight phases. It has only public fields and a ToString that hands formatting to DataUtil.
 */
namespace Dravinix
{
    public class AiGradeParam
    {
        public float attackAiWeight;//攻击力权重
        public float flipFlopProb;//几率使用首鼓-率先强化--高AI生效

        public float climboutProb;//几率在去程使用爬升
        public float nearDisACRTProb;//距离小3km几率使用ACRT
        public float nearDisAeroProb;//距离小3km几率使用空气舵

        public float moveAwayFlipFlopProb;//去程牵制出去几率首鼓

        public float groudTargetWeightAdjsut;//对地目标权重调整
        public float attackPlayerWeight;//攻击的玩家国降维的情况下 AI的攻击权重

        public float gt2MissileProb;//最高导弹数量大于等于2的飞机，在返程开始在【第一个】返程阶段就按如下概率放出当前最高数量的导弹：
        public float gt4MissileProb;//最高导弹数量大于等于2的飞机，在返程开始在【第二个】返程阶段就按如下概率放出当前最高数量的导弹：

        public override string ToString()
        {
            return DataUtil.ToString(this);
        }
    }
}
