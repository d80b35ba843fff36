/*
 * Builds two top-of-screen health lists: one for players in the local player's camp and one for
 * everyone else. Init runs the base first and then fills both lists once from the battlefield's
 * players. Each entry is fetched by index and bound to a player with Setup. After that, each
 * Update only makes every entry re-read its HP.
 */
using System;
using System.Collections.Generic;
using UIBinding;
using UnityEngine;

namespace VelviVo
{
	public class InGameTopData_TSC : CampScoreInGameTopData
	{
		private readonly Collection<TopHpContext> _privateBlueList = new Collection<TopHpContext>();
		private readonly Collection<TopHpContext> _privateRedList = new Collection<TopHpContext>();
		
		
		public Collection<TopHpContext> BlueList
		{
			get { return _privateBlueList; }
		}

		public Collection<TopHpContext> RedList
		{
			get { return _privateRedList; }
		}
		
		public override void Init(Dravinix.GameMode gameMode)
		{
			base.Init(gameMode);
			InitList();
		}
		
		
		protected override void Update()
		{
			base.Update();
			
			for (int i = 0; i < BlueList.Count; i++)
			{
				BlueList.GetItem(i).Update();
			}

			for (int i = 0; i < RedList.Count; i++)
			{
				RedList.GetItem(i).Update();
			}
		}
		
		
		private void InitList()
		{
			List<Photon.PlayerAgent> blueList = new List<Photon.PlayerAgent>();
			List<Photon.PlayerAgent> redList = new List<Photon.PlayerAgent>();
			foreach (var player in Photon.BattlefieldMgr.Inst.AllPlayers)
			{
				// Every player outside my camp goes to the red list, whatever their camp.
				if (player.Camp == Photon.GameRoomMgr.Inst.MyCamp)
				{
					blueList.Add(player);
				}
				else
				{
					redList.Add(player);
				}
			}
			// Own-camp players appear in reverse battlefield order, while the red list keeps that
			// order.
			blueList.Reverse();
			
			for (int i = 0; i < blueList.Count; i++)
			{
				var context = UIBindingHelper.GetItem<TopHpContext>(i, BlueList);
				context.Setup(blueList[i]);
			}
			for (int i = 0; i < redList.Count; i++)
			{
				var context = UIBindingHelper.GetItem<TopHpContext>(i, RedList);
				context.Setup(redList[i]);
			}
		}
	}
}
