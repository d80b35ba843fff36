/*
 * Contract for an AI-controlled plane. It exposes its own, locked and aimed transforms, a speed
 * and roll velocity that can be read and written, one state-machine step, and debug drawing.
 */
using System;
using DG.Tweening;
using UnityEngine;

namespace Dravinix
{
    public interface IAIPlaneEntity
    {
        // 飞机自己的位置
        Transform AITrans { get; }
        // 目标飞机的位置（锁定方向）
        Transform Fighter { get; }
        // 攻击目标飞机的位置（瞄准方向）
        Transform AttackTarget { get; }

        Single RotateZVelocity { get; set; }

        Single CurrentSpeed { get; set; }

        void ExecuteMachine();

        void DrawDebugGUI();

        void DrawDebugGizmos();
    }
}
