/*
 * Shows one career stage tab as active or inactive. It listens for "CareerPageSwitchActiveStage"
 * from Awake until OnDestroy, and on each message, and once in Start, compares
 * CareerPageLogic.ACTIVE_STAGE with its step to toggle the two button objects and the label
 * colour. A tap only broadcasts "TapCareerToggle" with the step rather than changing the tab's
 * state.
 */
using UnityEngine;
using CYBEVIO;

/// <summary>
/// 切換单人战役阶段按钮的显示状态
/// </summary>
public class CareerToggle : MonoBehaviour
{
	//STEP 1
	public int step;
	//激活状态按钮
	public GameObject activeBtn;
	//未激活状态按钮
	public GameObject disactiveBtn;
	//显示符
	public UILabel status;

	void Awake()
	{
		status.text = "STEP" + step;
		Messenger.AddListener("CareerPageSwitchActiveStage", OnCareerPageSwitchActiveStage);   
	}

	void Start()
	{
		OnCareerPageSwitchActiveStage ();
	}

    void OnDestroy()
    {
        Messenger.RemoveListener("CareerPageSwitchActiveStage", OnCareerPageSwitchActiveStage);   
    }
    
	//点击发出切换指定Tab的命令
	public void OnTapToSwitchActive()
	{
        Messenger<int>.Broadcast("TapCareerToggle", step);
	}

	//收到切换指定Tab命令执行
	private void OnCareerPageSwitchActiveStage()
	{
		int _tActiveStage = CareerPageLogic.ACTIVE_STAGE;
		
		bool _tIsActive = _tActiveStage == step;
		
		activeBtn.SetActive(_tIsActive);
		disactiveBtn.SetActive(!_tIsActive);
		
		if(_tIsActive)
		{
			status.color = Color.white;
		}
		else
		{
			//r51 g173 b210
			status.color = new Color(53 / 255.0f , 172 / 255.0f , 210 / 255.0f);
		}
	}
	
	#region 编辑器命令
	[ContextMenu("AdaptName")]
	void AdaptName()
	{
		// Editor-only helper that renames the object after its step, for example "step2", and
		// re-runs Awake to refresh the label.
		this.gameObject.name = "step" + step;
		Awake();
	}
	#endregion
}
