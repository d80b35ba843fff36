/*
 * Hosts an avatar editor with two tab pages, one for the avatar and one for the avatar box. Each
 * tap sets ActiveIndex and passes the matching name from _tabPages to ShowTabPage, and bringing
 * the page in opens the avatar tab first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Dravinix;

namespace VelviVo
{
	public class PopPage_AvatarEdit : AbstractPage
	{
		private readonly UIBinding.Property<string> _privateTitleProperty = new UIBinding.Property<string>();
		private readonly UIBinding.IntProperty _privateActiveIndexProperty = new UIBinding.IntProperty();

		/// <summary>
		/// Index 0 holds an empty entry so that tab indices 1 and 2 can be used directly as list
		/// positions.
		/// </summary>
		private readonly List<string> _tabPages = new List<string>()
		{
			string.Empty,
			"AvatarEdit_Avatar",
			"AvatarEdit_AvatarBox",
		};

		public string Title
		{
			get { return _privateTitleProperty.GetValue(); }
			set { _privateTitleProperty.SetValue(value); }
		}

		public int ActiveIndex
		{
			get { return _privateActiveIndexProperty.GetValue(); }
			set { _privateActiveIndexProperty.SetValue(value); }
		}

		public override void OnCreate()
		{
			// The title text is looked up once at creation, not on each bring-in.
			Title = LanguageManager.GetValue("AvatarEdit");
		}

		public override void OnBringIn()
		{
			OnTapAvatar();
		}

		public void OnTapAvatar()
		{
			ActiveIndex = 1;
			ShowTabPage(_tabPages[ActiveIndex]);
		}

		public void OnTapAvatarBox()
		{
			ActiveIndex = 2;
			ShowTabPage(_tabPages[ActiveIndex]);
		}

		public void OnTapClose()
		{
			Hide();
		}
	}
}
