using UnityEngine;

///
/// Summary: 周年庆页面的模型
///

public class AnniversaryModel : CommonModel
{

    /// <summary>
    /// UI page
    /// </summary>
    public BasePage basePage;

    /// <summary>
    /// 点击领取週年庆物品
    /// </summary>
    public void Receive()
    {
        // Sends the claim to the server and closes the page at once, without waiting for the
        // reply.
        MonoSingleton<Client>.inst.Request("ReceiveAnniversaryBounds");
        ExitPage();
    }

    /// <summary>
    /// 退出当前页面
    /// </summary>
    private void ExitPage()
    {
        // The page reference is set by the page logic in Awake; if it is missing, the claim is
        // still sent but nothing is hidden.
        if (basePage != null)
        {
            basePage.Hide();
        }
    }

     
}
