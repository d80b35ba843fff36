/*
 * Drives a reusable popup with either one centre button or a left/right pair. The static Show
 * overloads pack the title, message, button texts and callbacks into a Hashtable and ask
 * PageController to show the page. OnBringIn unpacks that data, works out the button count,
 * translates the texts through LanguageManager, creates missing button objects from prefabs, and
 * stores the callbacks. A tap handler clears the other buttons' callbacks and hides the page.
 * OnFinishDismiss then runs the one callback left, after the dismissal. ClickClose clears all
 * three callbacks, so closing runs none.
 */
using System;
using EZData;
using UnityEngine;
using System.Collections;

public class DialogPage : BasePage
{

	/// <summary>
	/// A prefab is instantiated only while its matching button field is null. The created object is
	/// kept and reused on later showings.
	/// </summary>
	public GameObject leftButtonPrefab;

	public GameObject centerButtonPrefab;

	public GameObject rightButtonPrefab;

	public GameObject leftButton;

	public GameObject centerButton;

	public GameObject rightButton;

	/// <summary>
	/// A callback is held until dismissal. Each tap handler nulls the others so that only the
	/// tapped button's callback is still set when OnFinishDismiss runs.
	/// </summary>
	protected Action centerBtnEvtHandle;

	protected Action leftBtnEvtHandle;

	protected Action rightBtnEvtHandle;

	private readonly global::EZData.Property<string> _privateTitleProperty = new global::EZData.Property<string>();

	private readonly global::EZData.Property<string> _privateMessageProperty = new global::EZData.Property<string>();

	private readonly global::EZData.Property<string> _privateCenterBtnTxtProperty = new global::EZData.Property<string>();

	private readonly global::EZData.Property<string> _privateLeftBtnTxtProperty = new global::EZData.Property<string>();

	private readonly global::EZData.Property<string> _privateRightBtnTxtProperty = new global::EZData.Property<string>();

	private readonly global::EZData.Property<int> _privateBtnNumProperty = new global::EZData.Property<int>();

	private readonly global::EZData.Property<bool> _privateCloseVisibleProperty = new global::EZData.Property<bool>();

	protected bool gameQuit;

	public global::EZData.Property<string> TitleProperty
	{
		get { return _privateTitleProperty; }
	}

	public string Title
	{
		get { return TitleProperty.GetValue(); }
		set { TitleProperty.SetValue(value); }
	}

	public global::EZData.Property<string> MessageProperty
	{
		get { return _privateMessageProperty; }
	}

	public string Message
	{
		get { return MessageProperty.GetValue(); }
		set { MessageProperty.SetValue(value); }
	}

	public global::EZData.Property<string> CenterBtnTxtProperty
	{
		get { return _privateCenterBtnTxtProperty; }
	}

	public string CenterBtnTxt
	{
		get { return CenterBtnTxtProperty.GetValue(); }
		set { CenterBtnTxtProperty.SetValue(value); }
	}

	public global::EZData.Property<string> LeftBtnTxtProperty
	{
		get { return _privateLeftBtnTxtProperty; }
	}

	public string LeftBtnTxt
	{
		get { return LeftBtnTxtProperty.GetValue(); }
		set { LeftBtnTxtProperty.SetValue(value); }
	}

	public global::EZData.Property<string> RightBtnTxtProperty
	{
		get { return _privateRightBtnTxtProperty; }
	}

	public string RightBtnTxt
	{
		get { return RightBtnTxtProperty.GetValue(); }
		set { RightBtnTxtProperty.SetValue(value); }
	}

	public global::EZData.Property<int> BtnNumProperty
	{
		get { return _privateBtnNumProperty; }
	}

	public int BtnNum
	{
		get { return BtnNumProperty.GetValue(); }
		set { BtnNumProperty.SetValue(value); }
	}

	public global::EZData.Property<bool> CloseVisibleProperty
	{
		get { return _privateCloseVisibleProperty; }
	}

	public bool CloseVisible
	{
		get { return CloseVisibleProperty.GetValue(); }
		set { CloseVisibleProperty.SetValue(value); }
	}

	public virtual void ClickClose()
	{
		leftBtnEvtHandle = null;
		rightBtnEvtHandle = null;
		centerBtnEvtHandle = null;
		Hide();
	}

	/// <summary>
	/// Leaves centerBtnEvtHandle in place so that OnFinishDismiss invokes it once the page has
	/// gone.
	/// </summary>
	public virtual void OnTapCenterBtn()
	{
		leftBtnEvtHandle = null;
		rightBtnEvtHandle = null;
		Hide();
	}

	public virtual void OnTapLeftBtn()
	{
		centerBtnEvtHandle = null;
		rightBtnEvtHandle = null;
		Hide();
	}

	public virtual void OnTapRightBtn()
	{
		centerBtnEvtHandle = null;
		leftBtnEvtHandle = null;
		Hide();
	}

	/// <summary>
	/// The "pageName" key lets a caller send this data to a different page name. The handler key
	/// uses a lowercase "b" in "centerbtnEvtHandle", which must match OnBringIn exactly.
	/// </summary>
	public static void Show(string _title, string _message, string _centerBtnTxt, Action _btnEvtHandle, Hashtable pageData = null)
	{
		var pageName = "DialogPage";
		if (pageData == null)
		{
			pageData = new Hashtable();
		}
		if (pageData.ContainsKey("pageName"))
		{
			pageName = (string)pageData["pageName"];
		}

		// These writes go into the caller's own Hashtable and overwrite any entries it already had
		// under the same keys.
		pageData["title"] = _title;
		pageData["message"] = _message;
		pageData["centerBtnTxt"] = _centerBtnTxt;
		pageData["centerbtnEvtHandle"] = _btnEvtHandle;
		MonoSingleton<PageController>.inst.ShowPopPage(pageName, pageData);
	}

	/// <summary>
	/// Two-button variant. Setting any left/right key here makes OnBringIn choose two buttons.
	/// </summary>
	public static void Show(string _title, string _message, string _leftBtnTxt, Action _leftBtnEvtHandle, string _rightBtnTxt, Action _rightBtnEvtHandle, Hashtable pageData = null)
	{
		var pageName = "DialogPage";
		if (pageData == null)
		{
			pageData = new Hashtable();
		}
		if (pageData.ContainsKey("pageName"))
		{
			pageName = (string)pageData["pageName"];
		}

		pageData["title"] = _title;
		pageData["message"] = _message;
		pageData["leftBtnTxt"] = _leftBtnTxt;
		pageData["leftBtnEvtHandle"] = _leftBtnEvtHandle;
		pageData["rightBtnTxt"] = _rightBtnTxt;
		pageData["rightBtnEvtHandle"] = _rightBtnEvtHandle;
		MonoSingleton<PageController>.inst.ShowPopPage(pageName, pageData);
	}

	public override void OnCreate(Hashtable param)
	{
	}

	public override void OnBringIn(Hashtable param)
	{
		// BtnNum persists across showings. It is 0 only before the first showing and falls back to
		// 1 then.
		if (BtnNum == 0)
		{
			BtnNum = 1;
		}

		if (param.ContainsKey("btnNum"))
		{
			BtnNum = (int)param["btnNum"];
		}

		// The order of these checks sets priority. An explicit btnNum is overridden by any centre
		// key, and any left/right key overrides both. Example: a table with both centerBtnTxt and
		// leftBtnTxt ends with two buttons.
		if (param.ContainsKey("centerBtnTxt") || param.ContainsKey("centerbtnEvtHandle"))
		{
			BtnNum = 1;
		}
		if (param.ContainsKey("leftBtnTxt") || param.ContainsKey("rightBtnTxt") || param.ContainsKey("leftBtnEvtHandle") || param.ContainsKey("rightBtnEvtHandle"))
		{
			BtnNum = 2;
		}

		if (param.ContainsKey("title"))
		{
			// The title and message are treated as language keys, not literal text. An absent key
			// leaves the text from the previous showing in place.
			Title = MonoBehaviourSingleton<LanguageManager>.inst.GetValue((string)param["title"]);
		}
		if (param.ContainsKey("message"))
		{
			Message = MonoBehaviourSingleton<LanguageManager>.inst.GetValue((string)param["message"]);
		}
		// A true "block" value hides the close control. Without the key, the close control is
		// shown.
		if (param.ContainsKey("block"))
		{
			CloseVisible = !(bool)param["block"];
		}
		else
		{
			CloseVisible = true;
		}


		if (BtnNum == 1)
		{
			if (centerButton == null)
			{
				// Each button is created once, parented to the page, placed at y -220 with
				// identity rotation and unit scale, and kept afterwards.
				centerButton = (GameObject)Instantiate(centerButtonPrefab);
				centerButton.transform.parent = base.transform;
				centerButton.transform.localPosition = new Vector3(0, -220, 0);
				centerButton.transform.localRotation = Quaternion.identity;
				centerButton.transform.localScale = Vector3.one;
			}

			if (param.ContainsKey("centerBtnTxt"))
			{
				CenterBtnTxt = MonoBehaviourSingleton<LanguageManager>.inst.GetValue((string)param["centerBtnTxt"]);
			}
			else
			{
				CenterBtnTxt = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Ok");
			}
			
			if (param.ContainsKey("centerbtnEvtHandle"))
			{
				centerBtnEvtHandle = (Action)param["centerbtnEvtHandle"];
			}
			else
			{
				// Cleared here so that a callback from a previous showing cannot fire on this one.
				centerBtnEvtHandle = null;
			}
			
		}
		else if (BtnNum == 2)
		{
			

			if (leftButton == null)
			{
				leftButton = (GameObject)Instantiate(leftButtonPrefab);
				leftButton.transform.parent = base.transform;
				// The left and right buttons sit symmetrically at x -228 and x 228 on the same row
				// as the centre button.
				leftButton.transform.localPosition = new Vector3(-228, -220, 0);
				leftButton.transform.localRotation = Quaternion.identity;
				leftButton.transform.localScale = Vector3.one;
			}

			if (rightButton == null)
			{
				rightButton = (GameObject)Instantiate(rightButtonPrefab);
				rightButton.transform.parent = base.transform;
				rightButton.transform.localPosition = new Vector3(228, -220, 0);
				rightButton.transform.localRotation = Quaternion.identity;
				rightButton.transform.localScale = Vector3.one;
			}

			if (param.ContainsKey("leftBtnTxt"))
			{
				LeftBtnTxt = MonoBehaviourSingleton<LanguageManager>.inst.GetValue((string)param["leftBtnTxt"]);
			}
			else
			{
				// Without explicit texts, the left button uses the "Cancel" key and the right
				// button the "Ok" key.
				LeftBtnTxt = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Cancel");
			}
			if (param.ContainsKey("rightBtnTxt"))
			{
				RightBtnTxt = MonoBehaviourSingleton<LanguageManager>.inst.GetValue((string)param["rightBtnTxt"]);
			}
			else
			{
				RightBtnTxt = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Ok");
			}
			if (param.ContainsKey("leftBtnEvtHandle"))
			{
				leftBtnEvtHandle = (Action)param["leftBtnEvtHandle"];
			}
			else
			{
				leftBtnEvtHandle = null;
			}
			if (param.ContainsKey("rightBtnEvtHandle"))
			{
				rightBtnEvtHandle = (Action)param["rightBtnEvtHandle"];
			}
			else
			{
				rightBtnEvtHandle = null;
			}
			
		}
	}

	/// <summary>
	/// Runs at most one callback, checking centre, then right, then left. Each is cleared after
	/// running so it fires only once.
	/// </summary>
	public override void OnFinishDismiss(Hashtable param)
	{
		if (centerBtnEvtHandle != null)
		{
			centerBtnEvtHandle();
			centerBtnEvtHandle = null;
		}
		else if (rightBtnEvtHandle != null)
		{
			rightBtnEvtHandle();
			rightBtnEvtHandle = null;
		}
		else if (leftBtnEvtHandle != null)
		{
			leftBtnEvtHandle();
			leftBtnEvtHandle = null;
		}
	}

	/// <summary>
	/// Records that the application is quitting. The field is protected, so derived pages can read
	/// it.
	/// </summary>
	void OnApplicationQuit()
	{
		this.gameQuit = true;
	}
}
