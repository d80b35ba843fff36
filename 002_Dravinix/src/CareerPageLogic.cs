using UnityEngine;
using System.Collections;
using Dravinix;

/// <summary>
/// The older NGUI career page ("CareerPage"): the missions of one campaign stage, switched by its
/// CareerToggles.
/// </summary>
public class CareerPageLogic : BasePage
{
	/// <summary>
	/// The stage whose missions are listed; the toggles read it.
	/// </summary>
	public static int ACTIVE_STAGE = 1;

	private CareerModel careerModel;

	void Awake()
	{
		careerModel = new CareerModel();
		View.SetContext(careerModel);
		Messenger<int>.AddListener("TapCareerToggle", SwitchStage);
	}

	void OnDestroy()
	{
		Messenger<int>.RemoveListener("TapCareerToggle", SwitchStage);
	}

	public override void OnBringIn(Hashtable data)
	{
		careerModel.TotalStar = CareerRecordMgr.Inst.GetTotalStar().ToString();
		// Opens on the highest stage the stars have opened.
		SwitchStage(Mathf.Max(CareerRecordMgr.Inst.GetCurrentStage(), 1));
	}

	void SwitchStage(int stage)
	{
		ACTIVE_STAGE = stage;
		careerModel.TaskTable.Clear();
		foreach (CareerTask task in CfgDataCollection.GetCareerCfgData().TaskList)
		{
			if (task.StageID == stage)
			{
				CareerTaskItem item = new CareerTaskItem();
				item.BindTask(task);
				careerModel.TaskTable.Add(item);
			}
		}
		Messenger.Broadcast("CareerPageSwitchActiveStage");
	}
}
