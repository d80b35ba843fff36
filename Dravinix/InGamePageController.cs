/*
 * Switches which in-game UI page is visible by sending a "Show" message to page objects, and
 * tracks the visible one in currentPage, which Start sets to HUDPage.
 */
using UnityEngine;

public class InGamePageController : MonoSingleton<InGamePageController> {
	
	public GameObject currentPage = null;
	public GameObject HUDPage = null;
	
	// Use this for initialization
	void Start () {
		currentPage = HUDPage;
	}
	
	void Update () {
		
	}

    public override void Release() { }

    public void BringInHUDPage(bool isIn)
    {
        if (isIn)
        {
            BringIn(HUDPage);
        }
        else
        {
            BringOut();
        }
    }
	
	void  BringIn ( GameObject page  )
	{
		//将tHUDPage里面的gameobject隐蔽需要传递的信息设置为false
		if( currentPage )
			currentPage.SendMessage("Show",false);
		
		//将tHUDPage里面的gameobject全部显示设置为true
		page.SendMessage("Show",true);
		
		currentPage = page;
	}
	
	/// <summary>
	/// Hides the current page but keeps the reference, so a later BringIn still sends that page
	/// Show(false) first.
	/// </summary>
	public void BringOut()
	{
		if( currentPage )
			currentPage.SendMessage("Show",false);
	}
	
}
