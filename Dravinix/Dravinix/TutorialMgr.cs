/*
 * Tracks which tutorial stages the player has finished and starts or stops the guided hangar
 * tutorials. The completed set is filled from a JSON record by LoadRecordData, grown by
 * CompleteStage (which by default also sends the stage name to the server), and read by
 * IsComplete. EnterHangar uses that set to pick the next stage, and StartWork waits for the main
 * page before handing control to HangarGuider. LearnHowToFight saves the current plane and
 * control-pad setting before replacing them, and RestoreSelectPlaneAfterTutorial writes them back,
 * so the two must be called in that order.
 */
using LeanCloud.Realtime;
using Photon;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Dravinix;
using XLua;
using static State;

namespace Dravinix
{
    /// <summary>
    /// 执行教程逻辑；控制教程顺延；
    /// </summary>
    public class TutorialMgr : MonoSingletonAC<TutorialMgr>
    {
        /// <summary>
        /// Completed stages; the Contains checks in LoadRecordData and CompleteStage keep it free
        /// of duplicates.
        /// </summary>
        private List<TutorialStage> completeStage = new List<TutorialStage>();
        /// <summary>
        /// Set true by StartWork and false by StopWork; AfterService_Rename reads it to avoid
        /// offering rename while a tutorial runs.
        /// </summary>
        private bool isWork = false;
        private const TerrainName TUTORIAL_TERRAIN = TerrainName.HD;
        public bool IsWork
        {
            get { return isWork; }
        }
        protected override void Construct()
        {
            // Keeps the manager, and so the completed stages, alive across scene loads.
            UnityEngine.Object.DontDestroyOnLoad(this);
        }
        public override void Release()
        {
        }
        public static void Reset()
        {
            if (MonoSingletonAC<TutorialMgr>.Exist())
            {
                // Inst is only touched after Exist confirms an instance is present.
                MonoSingletonAC<TutorialMgr>.Inst.completeStage.Clear();
            }
        }
        public void LoadRecordData(string _jsonData)
        {
            // Cleared first, so a null or empty record leaves no stage complete.
            completeStage.Clear();
            if (!string.IsNullOrEmpty(_jsonData))
            {
                var dic = MiniJSON.Json.Deserialize(_jsonData) as Dictionary<string, object>;
                Type stage = typeof(TutorialStage);
                foreach (var pair in dic)
                {
                    string key = pair.Key;
                    int useless = 0;
                    // A key counts only when its value parses as the integer 1 and it names a
                    // defined TutorialStage member; for example {"BuyPlane":1,"Rename":0} marks
                    // only BuyPlane.
                    if (int.TryParse(pair.Value.ToString(), out useless) && useless == 1 && Enum.IsDefined(stage, key))
                    {
                        var temp = (TutorialStage)Enum.Parse(stage, key);
                        if (!completeStage.Contains(temp))
                        {
                            completeStage.Add(temp);
                        }
                    }
                }
            }
        }
        public bool IsComplete(TutorialStage stage)
        {
            return completeStage.Contains(stage);
        }
        public void CompleteStage(TutorialStage stage, bool syn = true)
        {
            // Only the first completion of a stage is stored and sent; repeated calls do nothing.
            if (!completeStage.Contains(stage))
            {
                completeStage.Add(stage);
                if (syn)
                {
                    // Passing syn as false marks the stage locally without a server request.
                    Client.Request("CompleteTutorialStage", new object[] { stage.ToString() });
                }
            }
        }
        /// <summary>
        /// 开始执行某个教程；
        /// </summary>
        public void StartWork(TutorialStage _stage)
        {
            isWork = true;
            // Started by name so that StopAllCoroutines in StopWork can end it while it is still
            // waiting.
            StartCoroutine("ReadyStartWork", _stage);
        }
        private IEnumerator ReadyStartWork(TutorialStage _stage)
        {
            // Checks once per frame until MainPage is active, then waits one more frame before
            // showing the tutorial page.
            while (true)
            {
                yield return Yielders.EndOfFrame;
                if (PageMgr.IsPageActice("MainPage"))
                {
                    yield return Yielders.EndOfFrame;
                    break;
                }
            }
            PageMgr.ShowBlockPage("HangarTutorialPage");
            // Only BuyPlane, BuyMissile and BuyEngine enter a guider state; other stages, such as
            // LearnFight, only show the block page here.
            if (_stage == TutorialStage.BuyPlane)
            {
                HangarGuider.Inst.EnterState(HangarGuideState.Sa00_InitGuideStage1);
            }
            else if (_stage == TutorialStage.BuyMissile)
            {
                HangarGuider.Inst.EnterState(HangarGuideState.Sb01_InitGuideStage2);
            }
            else if (_stage == TutorialStage.BuyEngine)
            {
                HangarGuider.Inst.EnterState(HangarGuideState.Sc01_InitGuideStage3);
            }
        }
        /// <summary>
        /// 停止执行教程
        /// </summary>
        public void StopWork()
        {
            isWork = false;
            PageMgr.Hide("GuideRewardPage");
            PageMgr.Hide("HangarTutorialPage");
            Messenger.Broadcast(MessengerName.MSG_TutorialMgrStopWork);
            // Stops ReadyStartWork if it is still waiting, so no guide state is entered after
            // stopping.
            StopAllCoroutines();
        }
        /// <summary>
        /// 进入机库的流程教程；
        /// </summary>
        public void EnterHangar()
        {
            // The order of checks sets the tutorial sequence; if every condition is met, nothing
            // starts.
            if (!IsComplete(TutorialStage.BuyPlane))
            {
                StartWork(TutorialStage.BuyPlane);
            }
            else if (!ProfileMgr.PlaneProfile.HasPlane() || !IsComplete(TutorialStage.Rename) || !IsComplete(TutorialStage.PlaySuvive)) //购买飞机尚未完成（这三步是紧密联系的）
            {
                // BuyPlane is restarted even when it is recorded if there is still no plane or
                // Rename or PlaySuvive is unfinished.
                StartWork(TutorialStage.BuyPlane);
            }
            else if (!IsComplete(TutorialStage.BuyMissile))
            {
                StartWork(TutorialStage.BuyMissile);
            }
            else if (GameFuncMgr.IsEquipmentUnlocked && !IsComplete(TutorialStage.BuyEngine))
            {
                StartWork(TutorialStage.BuyEngine);
            }
        }
        /// <summary>
        /// 通过教程中学会打人后，修改引用变量，恢复SP和手柄的设定；
        /// 这时候要保证机库已经初始化完成了；
        /// </summary>
        private int selectPlaneBefore;
        /// <summary>
        /// Filled by LearnHowToFight; without that call, the restore writes the defaults 0 and
        /// false.
        /// </summary>
        private bool isControlPadBefore;
        public void RestoreSelectPlaneAfterTutorial()
        {
            ProfileMgr.PlaneProfile.CurrentPlane = selectPlaneBefore;
            ProfileMgr.LocalUserProfile.IsControlPad = isControlPadBefore;
        }
        /// <summary>
        /// 学习如何战斗
        /// </summary>
        public void LearnHowToFight()
        {
            // Both values are captured before being overwritten with the tutorial plane and
            // pad-off setting.
            selectPlaneBefore = ProfileMgr.PlaneProfile.CurrentPlane;
            isControlPadBefore = ProfileMgr.LocalUserProfile.IsControlPad;
            ProfileMgr.PlaneProfile.CurrentPlane = GetTutorialPlane();
            ProfileMgr.LocalUserProfile.IsControlPad = false;
            StartWork(TutorialStage.LearnFight);
            // The snapshot is taken after the tutorial settings are applied, then offline mode
            // starts in the tutorial game mode.
            Singleton<UserProfile>.Inst.TakeSnapshot();
            PhotonHelper.OfflineMode(GameMode.TUTORIAL);
        }
        /// <summary>
        /// 在起名前完成其他所有教程任务
        /// </summary>
        public bool AfterService_Rename()
        {
            // True only when no tutorial is running, BuyMissile is done and Rename is not.
            if (!IsWork && IsComplete(TutorialStage.BuyMissile) && !IsComplete(TutorialStage.Rename))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 教程飞机
        /// </summary>
        private static int TUTORIAL_PLANE = 205;
        public int GetTutorialPlane()
        {
            return TUTORIAL_PLANE;
        }
        /// <summary>
        /// NPC假人的等级
        /// </summary>
        /// <returns></returns>
        public int GetNPCLevel()
        {
            return 11101;
        }
    }
}
