/*
 * Lets the player pick a team avatar from two parts, background and foreground, each kept in the
 * range 1 to 18. The code is background * 100 + foreground, so 1205 means background 12 and
 * foreground 5. OnBringIn reads the current code and the page to return to from the page
 * parameters. Each tap steps one part and rebuilds the code and the two labels. Confirm hides this
 * page and reopens the caller with the new code.
 */
namespace VelviVo
{
	/// <summary>
	/// Picks a team avatar: background * 100 + foreground as a decimal string, each part 1 to 18.
	/// The chosen avatar goes back to the page that opened this one, under "TeamAvatar".
	/// </summary>
	public class Team_AvatarPage : AbstractPage
	{
		private readonly UIBinding.Property<string> _privateTeamAvatarProperty = new UIBinding.Property<string>();
		public string TeamAvatar
		{
			get { return this._privateTeamAvatarProperty.GetValue(); }
			set { this._privateTeamAvatarProperty.SetValue(value, false); }
		}
		private readonly UIBinding.Property<string> _privateBackgroundIndexProperty = new UIBinding.Property<string>();
		public string BackgroundIndex
		{
			get { return this._privateBackgroundIndexProperty.GetValue(); }
			set { this._privateBackgroundIndexProperty.SetValue(value, false); }
		}
		private readonly UIBinding.Property<string> _privateForegroundIndexProperty = new UIBinding.Property<string>();
		public string ForegroundIndex
		{
			get { return this._privateForegroundIndexProperty.GetValue(); }
			set { this._privateForegroundIndexProperty.SetValue(value, false); }
		}
		private const int _partLimit = 18;
		private int _background;
		private int _foreground;
		private string _fromPage;
		public override void OnBringIn()
		{
			// int.Parse throws if the code is not numeric; a code under 100 gives background 0,
			// which stays until a tap steps it.
			int teamAvatar = int.Parse((string)this.Param["TeamAvatar"]);
			this._background = teamAvatar / 100;
			this._foreground = teamAvatar % 100;
			this._fromPage = (string)this.Param["FromPage"];
			this.UpdateAvatar();
		}
		/// <summary>
		/// param[0] is the step, +1 or -1; the part wraps from 18 to 1 and back.
		/// </summary>
		public void OnTapBackground(object[] param)
		{
			if (param.Length > 0)
			{
				// The step value must be a boxed int; unboxing a value of any other type throws.
				this._background = Step(this._background, (int)param[0]);
				this.UpdateAvatar();
			}
		}
		public void OnTapForeground(object[] param)
		{
			if (param.Length > 0)
			{
				this._foreground = Step(this._foreground, (int)param[0]);
				this.UpdateAvatar();
			}
		}
		public void OnTapConfirm()
		{
			this.Hide();
			// Hide runs first, then the calling page reopens with the new code under "TeamAvatar".
			PageMgr.ShowPopPage(this._fromPage, PageParam.Hash("TeamAvatar", this.TeamAvatar));
		}
		public void OnTapClose()
		{
			this.Hide();
		}
		/// <summary>
		/// Wraps by clamping to the opposite end rather than by modulo. 18 + 1 gives 1 and 1 - 1
		/// gives 18, but 16 + 5 gives 21, which also becomes 1.
		/// </summary>
		private static int Step(int index, int change)
		{
			index += change;
			if (index < 1)
			{
				index = _partLimit;
			}
			if (index > _partLimit)
			{
				index = 1;
			}
			return index;
		}
		private void UpdateAvatar()
		{
			this.TeamAvatar = (this._background * 100 + this._foreground).ToString();
			// The "00" format pads one digit, so part 5 is shown as "05".
			this.BackgroundIndex = this._background.ToString("00");
			this.ForegroundIndex = this._foreground.ToString("00");
		}
	}
}
