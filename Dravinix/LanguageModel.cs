/*
 * Language page model whose back action clicks the second page mask and then opens the settings
 * page.
 */
using UnityEngine;


public class LanguageModel : CommonModel
{    
    public void ClickBack()
    {
        PageController.inst.ClickSecondMask();
        PageController.inst.ShowSettingPage();
    }
}
