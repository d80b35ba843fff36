/*
 * Credit page model whose only action, Click, forwards to the page controller's third mask click.
 */
using UnityEngine;

public class CreditModel : CommonModel 
{
    public void Click()
    { 
        PageController.inst.ClickThirdMask();
    }
}
