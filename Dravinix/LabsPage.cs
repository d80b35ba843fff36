/*
 * Shows the labs menu page. Awake attaches page events, creates a LabsPageModel and makes it the
 * view's data context, and InitPage fills the title and status text. When the bottom tween
 * completes, the scroll panel is marked dirty, and FocusItem waits 0.1 s before scrolling the
 * grid's first child into view.
 */
using System.Collections;
using UnityEngine;

public class LabsPage : CommonPage
{
	private LabsPageModel rootDataModel;

	public UIScrollView scrollView;

	public override void InitPage()
	{
		RefreshPage();
	}

	private void Awake()
	{
		PageEventComponent.Attach(base.gameObject);
		rootDataModel = new LabsPageModel();
		root = rootDataModel;
		View.SetContext(root);
	}

	private void OnDestroy()
	{
	}

	private void RefreshPage()
	{
		rootDataModel.Title = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("LABS");
		rootDataModel.AntiWarshipStatus = "TODO:";
	}

	private IEnumerator FocusItem()
	{
		yield return new WaitForSeconds(0.1f);
		UIGrid componentInChildren = scrollView.transform.GetComponentInChildren<UIGrid>();
		if (componentInChildren != null)
		{
			Transform child = componentInChildren.transform.GetChild(0);
			if (child != null)
			{
				NguiUtilsExtend.RestrictWithinView_Scroll(scrollView, child);
			}
		}
	}

	public void OnBottomTweenComplete()
	{
		scrollView.panel.SetDirty();
		StartCoroutine("FocusItem");
	}
}
