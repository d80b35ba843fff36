/*
 * Welcome popup page with one bindable tip string. Show opens it through PageMgr and passes the
 * account name as a page parameter under the "acountName" key.
 */
using UIBinding;
using UnityEngine;
using Dravinix;
using DG.Tweening;

namespace VelviVo
{
	public class PopPage_WelcomePage : AbstractPage
	{
		readonly Property<string> _privateWelcomeTipProperty = new Property<string>();

		public string WelcomeTip
		{
			get
			{
				return _privateWelcomeTipProperty.GetValue();
			}
			set
			{
				_privateWelcomeTipProperty.SetValue(value, false);
			}
		}

		public override void OnCreate()
	    {

	    }

		public static void Show(string acountName)
		{
	        PageMgr.ShowPopPage("PopPage_WelcomePage", PageParam.Hash("acountName", acountName));
		}

		
	}
}
