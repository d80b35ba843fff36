using System.Collections;
using Dravinix;

/// <summary>
/// Older career page: the missions of one stage, switched with the stage toggles (CareerToggle).
/// </summary>
public class CareerPageLogic : BasePage
{
    /// <summary>
    /// The stage shown; the toggles light the one with this step.
    /// </summary>
    public static int ACTIVE_STAGE;

    private CareerModel root;

    private void Awake()
    {
        root = new CareerModel();
        View.SetContext(root);
        Messenger<int>.AddListener("TapCareerToggle", SwitchStage);
    }

    private void OnDestroy()
    {
        Messenger<int>.RemoveListener("TapCareerToggle", SwitchStage);
    }

    /// <summary>
    /// Opens on the stage last shown, else on the highest stage the stars unlock.
    /// </summary>
    public override void OnBringIn(Hashtable param)
    {
        base.OnBringIn(param);
        root.Stage1 = LanguageManager.inst.GetValue("StageName1");
        root.Stage2 = LanguageManager.inst.GetValue("StageName2");
        root.Stage3 = LanguageManager.inst.GetValue("StageName3");
        root.Stage4 = LanguageManager.inst.GetValue("StageName4");
        root.TotalStar = CareerRecordMgr.Inst.GetTotalStar() + "/" + DataMgrSingleton<CareerTaskMgr>.Inst.GetMaxStarWholeCareer();
        int lastStage = CareerRecordMgr.Inst.LastMissionId;
        SwitchStage(lastStage == 0 ? CareerRecordMgr.Inst.GetCurrentStage() : lastStage);
    }

    private void SwitchStage(int stage)
    {
        ACTIVE_STAGE = stage;
        CareerRecordMgr.Inst.LastMissionId = stage;
        root.TaskTable.Clear();
        foreach (CareerTask task in CfgDataCollection.GetCareerCfgData(true).GetTaskListInStage(stage))
        {
            CareerTaskItem item = new CareerTaskItem();
            item.BindTask(task);
            root.TaskTable.Add(item);
        }
        Messenger.Broadcast("CareerPageSwitchActiveStage");
    }
}
