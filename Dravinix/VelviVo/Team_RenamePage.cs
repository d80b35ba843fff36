/*
 * Drives a team rename dialog. OnBringIn loads the current name from the page parameters into both
 * the bound input and `_teamName`, so it must run before OnTapConfirm. OnTapConfirm rejects an
 * empty name, an unchanged name or a filtered word. It then either confirms the use of an owned
 * "GMK_2" item or offers a diamond purchase of store prop 10 first. Both paths end in
 * UseTeamNameCard, which sends the rename request and reports the result.
 */
#pragma warning disable 1591
namespace VelviVo
{
	using GameFramework;
	using LitJson;
	using System;
	using System.Threading.Tasks;
	using UIBinding;
	using UnityEngine;
	using UnityEngine.EventSystems;
	using UnityEngine.SceneManagement;
	using UnityEngine.UI;
	using Dravinix;
    using XLua;

    [Hotfix]
    public class Team_RenamePage : AbstractPage
	{
		private readonly UIBinding.Property<string> _privateTeamNameProperty;
		private readonly UIBinding.Property<string> _privateTitleProperty;
		private readonly UIBinding.Property<string> _privateCardNumProperty;
		private readonly UIBinding.BoolProperty _privateIsEnoughProperty;
		/// <summary>
		/// Holds the name at the time the page opened, used to detect "no change". If the parameter
		/// is missing it is null, so any non-empty input counts as a change.
		/// </summary>
		private string _teamName;
		private bool isBackTeam;

		public string TeamName
		{
			get
			{
                
                return this._privateTeamNameProperty.GetValue();
            }
            set
			{
                
                this._privateTeamNameProperty.SetValue(value, false);
            }
        }

		public string Title
		{
			get
			{
                
                return this._privateTitleProperty.GetValue();
            }
            set
			{
                
                this._privateTitleProperty.SetValue(value, false);
            }
        }

		public string CardNum
		{
			get
			{
                
                return this._privateCardNumProperty.GetValue();
            }
            set
			{
                
                this._privateCardNumProperty.SetValue(value, false);
            }
        }

		public bool IsEnough
		{
			get
			{
                
                return this._privateIsEnoughProperty.GetValue();
            }
            set
			{
                
                this._privateIsEnoughProperty.SetValue(value, false);
            }
        }

		public void OnTapConfirm()
		{
            
            // The checks run in a fixed order: empty, then unchanged, then filter words, then item
            // count. An unchanged name therefore never reaches the filter or purchase steps.
            if (string.IsNullOrEmpty(this.TeamName))
			{
				MonoSingleton<TipsMar>.Inst.Create("TeamNameIsNull", TipsType.Warning);
            }
            else if (this.TeamName != this._teamName)
			{
				if (FilterWordManager.Contain(this.TeamName))
				{
					MonoSingleton<TipsMar>.Inst.Create("TeamNameContainFilterWord", TipsType.Warning);
                }
                else
				{
					if (!ProfileMgr.RepositoryProfile.IsEnough("GMK_2", 1))
					{
						// The diamond price is the fromAmount of exchange entry 10. It is passed
						// to the message along with the new name.
						int price = CfgDataCollection.GetStorePropCfgData(true).GetResExchangeItem(10).fromAmount;
						ConfirmPage.Show("ChangeAlias", LanguageManager.GetValue("NotEnoughTeamRenameCard", new object[]
						{
							price,
							this.TeamName
						}), "Cancel", null, "Ok", delegate
						{
							Singleton<PurchaseWorkflow>.Inst.StartPurchase("diamond", price, "战队改名", delegate
							{
								// This runs only after the diamond purchase flow completes. It
								// buys one prop 10, and only a successful reply goes on to the
								// rename. The false flag makes analytics record a diamond cost,
								// and a failed purchase ends here with no tip.
								Client.Request("PurchaseStoreProp", new object[]
								{
									10,
									1
								}).ContinueWith(delegate(Task<JsonRPCResult> t)
								{
									if (t.Result.Success)
									{
										this.UseTeamNameCard(false);
									}
								}, TaskScheduler.FromCurrentSynchronizationContext());
							}, null);
						}, true, true, null);
					}
					else
					{
						ConfirmPage.Show("ChangeAlias", LanguageManager.GetValue("ChangeNameConfirmMsg") + Environment.NewLine + this.TeamName, "Cancel", null, "OK", delegate
						{
							this.UseTeamNameCard(true);
						}, true, true, null);
					}
				}
			}
			else
			{
				MonoSingleton<TipsMar>.Inst.Create("NameNotChanged", TipsType.Warning);
			}
		}

		private void UseTeamNameCard(bool flag)
		{
			
			// The page hides before the server answers. A failure tip still shows, but the user
			// must reopen the page to try again.
			this.Hide();
			Client.Request("ChangeTeamName", new object[]
			{
			this.TeamName
			}).ContinueWith(delegate(Task<JsonRPCResult> t)
			{
				if (t.Result.Success)
				{
					// Opened from the edit page, the team page and the edit page come back with the
					// new name.
					if (this.isBackTeam)
					{
						PageMgr.ShowBasePage("Team_MyPage", PageParam.Hash(new object[]
						{
						"TeamProfile",
						ProfileMgr.TeamProfile
						}), null, null);
						PageMgr.ShowPopPage("Team_EditPage", PageParam.Hash(new object[]
						{
						"TeamAvatar",
						ProfileMgr.TeamProfile.TeamAvatar
						}));
					}
					// A true flag means an owned item was used, which is logged as zero cost. A
					// false flag re-reads the entry 10 price at reply time, so a price change
					// between the purchase and the reply would be logged at the new value.
					if (flag)
					{
						GA.GameAnalysis.GA_ChangeTeamName(new ResCost(CostType.none.ToString(), 0), false);
					}
					else
					{
						GA.GameAnalysis.GA_ChangeTeamName(new ResCost(CostType.diamond.ToString(), CfgDataCollection.GetStorePropCfgData(true).GetResExchangeItem(10).fromAmount), true);
					}
					MonoSingleton<TipsMar>.Inst.Create(LanguageManager.GetValue("ChangeTeamNameSuc"), TipsType.Common);
				}
				else if (t.Result.Code == -50107)
				{
					// This one server code gets its own duplicate-name tip.
					MonoSingleton<TipsMar>.Inst.Create("DuplicatedTeamName", TipsType.Warning);
				}
				else
				{
					// Any other failure is localized from its code and the server's message.
					MonoSingleton<TipsMar>.Inst.Create(LocalizeUtils.GetRequestResult(t.Result.Code, t.Result.ErrorMsg), TipsType.Warning);
				}
			}, TaskScheduler.FromCurrentSynchronizationContext());
        }

		[DoNotToLua]
		public void OnTapClose()
		{
            this.Hide();
        }

		/// <summary>
		/// Starts from the name that the opening page passes, which a rename must change.
		/// </summary>
		[DoNotToLua]
		public override void OnBringIn()
		{
			// These are direct casts, so a parameter of another type throws InvalidCastException
			// rather than falling back to a default.
			this._teamName = this.Param.ContainsKey("TeamName") ? (string)this.Param["TeamName"] : null;
			this.TeamName = this._teamName;
			this.isBackTeam = this.Param.ContainsKey("IsBackTeam") && (bool)this.Param["IsBackTeam"];
		}
		[DoNotToLua]
		public override void OnCreate()
		{
			
			// The title is set once, when the page is created, and is not reset on each bring-in.
			this.Title = LanguageManager.GetValue("TeamRenameTitle");
        }

        public Team_RenamePage()
        {
            // The readonly bindings must exist before any property accessor runs, since every
            // accessor reads or writes them directly.
            this._privateTeamNameProperty = new UIBinding.Property<string>();
            this._privateTitleProperty = new UIBinding.Property<string>();
            this._privateCardNumProperty = new UIBinding.Property<string>();
            this._privateIsEnoughProperty = new UIBinding.BoolProperty();
        }
    }
}
