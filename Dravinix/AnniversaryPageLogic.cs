/*
 * Page behaviour that displays the anniversary gifts. Awake creates the model, gives it a back
 * reference so Receive can hide this page, and binds the view to it. Each OnBringIn rebuilds the
 * title, tip and gift rows from AnniversaryBoundsManager's list. Diamonds and gold get fixed
 * localized names and sprites; every other type is treated as a weapon and looked up by its
 * ItemName.
 */
using UnityEngine;
using System.Collections;
using CYBEVIO;

///
/// Summary: 周年庆页面的邏輯
///

public class AnniversaryPageLogic : BasePage
{
    /// <summary>
    /// 本页面的模型
    /// </summary>
    private AnniversaryModel anniversaryModel;

       /// <summary>
    /// Awake this instance.
    /// </summary>
    void Awake()
    {
        anniversaryModel = new AnniversaryModel();
        // AnniversaryModel.ExitPage uses this reference to hide the page after Receive.
        anniversaryModel.basePage = this;
        this.View.SetContext(anniversaryModel);
    }

    public override void OnCreate(System.Collections.Hashtable param)
    {

    }
    /// <summary>
    /// Raises the bring in event.
    /// </summary>
    /// <param name="param">Parameter.</param>
    public override void OnBringIn(System.Collections.Hashtable param)
    {
        // The base handling runs first, and the page contents are then rebuilt on every bring-in.
        base.OnBringIn(param);

        InitPage();
    }
    /// <summary>
    /// 初始化本页面
    /// </summary>
    private void InitPage()
    {
        anniversaryModel.Title = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("AnniversaryTitle");
        anniversaryModel.Tip = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("AnniversaryTip");
        // The table is cleared before rows are appended, so bringing the page in again
        // shows each gift once.
        anniversaryModel.Table.Clear();
        for (int i = 0; i < MonoSingleton<AnniversaryBoundsManager>.inst.AnniversaryBounds.Count; i++)
        {
            AnniversaryItemModel item = new AnniversaryItemModel();
            item.ItemCount = MonoSingleton<AnniversaryBoundsManager>.inst.AnniversaryBounds[i].ItemCount;
            if (MonoSingleton<AnniversaryBoundsManager>.inst.AnniversaryBounds[i].Type == BonusType.diamond)
            {
                item.ItemName = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Diamond");


                // Sprite names are also fetched through LanguageManager, so the key "IAP_1" must
                // exist in the language table.
                item.ItemSpriteName = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("IAP_1");

            }
            else if (MonoSingleton<AnniversaryBoundsManager>.inst.AnniversaryBounds[i].Type == BonusType.gold)
            {
                item.ItemName = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Gold");


                item.ItemSpriteName = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Gold_pile");
            }
            else 
            {
                // This branch covers cannon, missile and any other type, and resolves both the
                // name and the sprite from the item's ItemName.
                item.ItemName = LocalizeUtils.GetWeaponName(MonoSingleton<AnniversaryBoundsManager>.inst.AnniversaryBounds[i].ItemName);


                item.ItemSpriteName = UIDataUtils.GetWeaponSprite(MonoSingleton<AnniversaryBoundsManager>.inst.AnniversaryBounds[i].ItemName);
            }

            anniversaryModel.Table.Add(item);
        }
    }
}
