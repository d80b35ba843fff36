/*
 * Drives the career mode screen. When the page is shown, it fills the stage titles, picks a stage
 * from the last recorded mission or the current stage, and builds one CareerItemController per
 * task of that stage. It then listens for CareerRefresh so it can rebuild the rows when another
 * stage button is pressed. After the page finishes coming in, it scrolls the list toward the last
 * unlocked task, and OnDismiss removes the listener.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Dravinix;

namespace VelviVo
{
    public class CareerModePage : AbstractPage<CareerModeModel>
    {
        public UnityEngine.UI.ScrollRect mUIScrollRect;

        /// <summary>
        /// The stage whose tasks are shown; SetBoxItem sets it and FocusItem reads it.
        /// </summary>
        private int stageID;
        public override void OnCreate()
        {
        }

        public override void OnBringIn()
        {
            InitPage();
            // The listener is registered after InitPage, so the first fill comes from InitPage's
            // direct SetBoxItem call.
            Messenger<int>.AddListener("CareerRefresh", SetBoxItem);
        }

        public override void OnDismiss()
        {
            Messenger<int>.RemoveListener("CareerRefresh", SetBoxItem);
        }

        public override void OnFinishBringIn()
        {
            StartCoroutine(FocusItem());
        }

        IEnumerator FocusItem()
        {
            // Waits until the end of the frame before changing the scroll position.
            yield return new UnityEngine.WaitForEndOfFrame();
            int _bestID = 0;
            List<CareerTask> _tmpList = CfgDataCollection.GetCareerCfgData(true).GetTaskListInStage(stageID);
            int totalStar = CareerRecordMgr.Inst.GetTotalStar();
            // Keeps the last index whose NeedStar the player's total reaches.
            for (int i = 0; i < _tmpList.Count; i++)
            {
                if (totalStar >= _tmpList[i].NeedStar)
                {
                    _bestID = i;//解锁到的
                }
            }
            // Example: an index of 6 gives 0.5. An index below 5 stays at the top (1), and 9 or
            // more goes to the bottom (0).
            mUIScrollRect.verticalNormalizedPosition = _bestID < 5 ? 1 : (_bestID < 9 ? 0.5f : 0f);
        }
        private void InitPage()
        {
            this.StandardModel.StepOne = string.Format(LanguageManager.GetValue("CareerStage"), 1);
            this.StandardModel.StepTwo = string.Format(LanguageManager.GetValue("CareerStage"), 2);
            this.StandardModel.StepThree = string.Format(LanguageManager.GetValue("CareerStage"), 3);
            this.StandardModel.StepFour = string.Format(LanguageManager.GetValue("CareerStage"), 4);

            this.StandardModel.StepOneInfo = LanguageManager.GetValue("StageName1");
            this.StandardModel.StepTwoInfo = LanguageManager.GetValue("StageName2");
            this.StandardModel.StepThreeInfo = LanguageManager.GetValue("StageName3");
            this.StandardModel.StepFourInfo = LanguageManager.GetValue("StageName4");
            // StartMission stores the stage ID here, so a nonzero value reopens the stage last
            // played; 0 falls back to GetCurrentStage.
            int lastStage = CareerRecordMgr.Inst.LastMissionId;
            int currentStageId = lastStage == 0 ?  CareerRecordMgr.Inst.GetCurrentStage() : lastStage;

            SetBoxItem(currentStageId);

            // The stage ID also serves as the 1-based button number, so ShowButton marks the
            // matching stage button.
            this.StandardModel.RefreshItems(currentStageId);
        }
        private void SetBoxItem(int _stageID)
        {
            stageID = _stageID;
            List<CareerTask> _tmpList = CfgDataCollection.GetCareerCfgData(true).GetTaskListInStage(stageID);

            // Existing row controllers are reused, and only the difference is added or removed.
            // Rows are removed from the end so lower indices stay valid; a 5-task stage shown
            // after 7 rows removes rows 6 and 5.
            int count = this.StandardModel.CareerTable.Count;
            int count2 = _tmpList.Count;
            if (count < count2)
            {
                for (int i = count; i < count2; i++)
                {
                    this.StandardModel.CareerTable.Add(new CareerItemController());
                }
            }
            else if (count > count2)
            {
                for (int j = count - 1; j >= count2; j--)
                {
                    this.StandardModel.CareerTable.Remove(j);
                }
            }
            for (int k = 0; k < _tmpList.Count; k++)
            {
                CareerItemController item = this.StandardModel.CareerTable.GetItem(k);
                item.BindTask(_tmpList[k], stageID);
            }
            // Every rebuild resets the list to the top, and FocusItem may move it after the page
            // finishes coming in.
            mUIScrollRect.verticalNormalizedPosition = 1f;
        }
    }
}
