/*
 * Serializable set of AI behaviour coefficients: a level plus probabilities for target switching,
 * decoys, dodging, double shots and firing. The constructor gives defaults between 0.2 and 0.8,
 * with level 5. ToString hands formatting to DataUtil.
 */
using System;
using UnityEngine;

namespace Dravinix
{
    /// <summary>
    /// AI行为系数
    /// </summary>
    [Serializable]
    public class AIBehaviourParam
    {
        public int behaviourLevel;
        /// <summary>
        /// 搜索目标时，目标替换成功的概率。
        /// </summary>
        public float searchTargetSucProb;

        /// <summary>
        /// 放诱饵的概率
        /// </summary>
        public float releaseDecoyProb;

        /// <summary>
        /// 躲避导弹的概率
        /// </summary>
        public float dodgeMissileProb;

        /// <summary>
        /// 双发的概率
        /// </summary>
        public float doubleMissileProb;

        /// <summary>
        /// 开火的概率
        /// </summary>
        public float fireMissileProb;
        //构建函数
        public AIBehaviourParam()
        {
            behaviourLevel = 5;
            searchTargetSucProb = 0.75f;
            releaseDecoyProb = 0.45f;
            dodgeMissileProb = 0.5f;
            doubleMissileProb = 0.2f;
            fireMissileProb = 0.8f;
        }

        public override string ToString()
        {
                return DataUtil.ToString(this);
        }
    }
}
