/*
 * Camera state for entering dfm. Enter copies the current camera's field of view and pose onto the
 * temp camera, parents it to the player and makes it the active camera. Execute and Exit do
 * nothing.
 */
using DG.Tweening;
using UnityEngine;
using XLua;
using MiniJSON;

namespace Dravinix
{
    /// <summary>
    /// 摄像机进入dfm状态的切换
    /// </summary>
    [Hotfix]
    public class CamDfmEnterState : CamState
    {
        private static CamDfmEnterState _instance = null;

        /// <summary>
        /// 临时视察
        /// </summary>
        private Camera tempCamera;

        /// <summary>
        /// 获取实例
        /// </summary>
        public static CamDfmEnterState GetInstacne()
        {
            // The instance is created on the first call and reused afterwards.
            if (_instance == null)
            {
                _instance = new CamDfmEnterState();
            }
            return _instance;
        }

        /// <summary>
        /// 进入dfm状态配置,临时相机挂到玩家身上
        /// </summary>
        public override void Enter()
        {
            tempCamera = MonoSingleton<CameraManager>.Inst.tempCamera;
            // CurrentCamera is read before ShowTempCamera, so the copied values come from the
            // camera in use, or from tempCamera itself if none was set.
            tempCamera.fieldOfView = MonoSingleton<CameraManager>.Inst.CurrentCamera.fieldOfView;
            //不需要全程跟随,因为只有进入dfm时视察观察
            tempCamera.transform.position = MonoSingleton<CameraManager>.Inst.CurrentCamera.transform.position;
            tempCamera.transform.rotation = MonoSingleton<CameraManager>.Inst.CurrentCamera.transform.rotation;
            // Setting the parent keeps the world pose just copied, and the camera then moves with
            // the player. ChangToCamera re-parents it to the manager when another camera is
            // chosen.
            tempCamera.transform.parent = BattleContext.Player.transform;
            MonoSingleton<CameraManager>.Inst.ShowTempCamera();
        }
        /// <summary>
        /// 执行状态
        /// </summary>
        public override void Execute()
        {
        }
        /// <summary>
        /// 退出状态
        /// </summary>
        public override void Exit()
        {
        }
    }
}
