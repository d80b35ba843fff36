/*
 * A confirm dialog that also shows a cost. OnBringIn reads "CostVal" from the page parameters into
 * a bound int. The static Show opens the "UpgradeTeamScaleConfirmPage" popup and fills its title,
 * message and two buttons with their handlers.
 */
using EZData;
using System.Collections;

public class UpgradeTeamScalePageLogic : ConfirmDialogPage
{
    private readonly Property<int> _privateCostValProperty = new Property<int>();
    public UpgradeTeamScalePageLogic()
    {
        
    }
    public Property<int> CostValProperty
    {
        get { return _privateCostValProperty; }
    }

    public int CostVal
    {
        get { return CostValProperty.GetValue(); }
        set { CostValProperty.SetValue(value); }
    }
    public override void OnBringIn(Hashtable param)
    {
        UnityEngine.Debug.Log(MiniJSON.Json.Serialize(param));
        // Throws if param is null, if the key is missing, or if the value is not a boxed int.
        CostVal = (int)param["CostVal"];
    }

    /// <summary>
    /// uiOption is passed to ShowPopPage unchanged and may be null.
    /// </summary>
    public static void Show(string _title, string _message, string _leftBtnTxt, System.Action _leftBtnEvtHandle, string _rightBtnTxt, System.Action _rightBtnEvtHandle, Hashtable uiOption = null)
    {
        UnityEngine.Debug.Log(MiniJSON.Json.Serialize(uiOption));
        // The shown page must carry a ConfirmDialogPage component, otherwise the next call fails on
        // null.
        UnityEngine.GameObject basePage = MonoSingleton<PageController>.inst.ShowPopPage("UpgradeTeamScaleConfirmPage", uiOption);
        ConfirmDialogPage comfirmPage = basePage.GetComponent<ConfirmDialogPage>();
        comfirmPage.UpdatePage(_title, _message, _leftBtnTxt, _leftBtnEvtHandle, _rightBtnTxt, _rightBtnEvtHandle);
    }
}
