/*
 * Free-fight result screen: the online base behaviour with the result button hidden.
 */
using UIBinding;
using UnityEngine;
using UnityEngine.UI;
using Dravinix;
using XLua;

namespace VelviVo
{
	public class GameOver_FreeFight : GameOver_OnlineBase 
	{
		public override void OnCreate()
		{
			base.OnCreate();
			ResultBtnVisible = false;
		}

	}
}
