/*
 * Back action that runs the first mask click, then opens the profile page.
 */
using UnityEngine;
using EZData;

public class AvatarModel : CommonModel 
{

	public void ClickBack()
	{
		MonoSingleton<PageController>.inst.ClickFirstMask();
        MonoSingleton<PageController>.inst.ShowProfilePage();
	}

}
