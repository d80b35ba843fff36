/*
 * Holds the data for one reward cell: an icon name, a display value kept as a string, and a scale
 * and an Euler rotation for the icon. Each of these is backed by a binding property that the
 * getter and setter read and write.
 */
using UnityEngine;
using UnityEngine.EventSystems;

using DG.Tweening;

using UIBinding;


namespace VelviVo
{
	//GENERATE BEGIN: RewardContext
	//GENERATE END

	public class RewardContext : ItemContext
	{
		//GENERATE BEGIN: RewardContext
		private readonly Property<string> _privateRewardIconProperty = new Property<string>();
		private readonly Property<string> _privateRewardValProperty = new Property<string>();
		private readonly Vector3Property _privateIconScaleProperty = new Vector3Property();
		private readonly Vector3Property _privateIconEulerProperty = new Vector3Property();
        //GENERATE END

        //GENERATE BEGIN: RewardContext
        public string RewardIcon
		{
			get
			{
				return _privateRewardIconProperty.GetValue();
			}
			set
			{
				_privateRewardIconProperty.SetValue(value, false);
			}
		}
		
		public string RewardVal
		{
			get
			{
				return _privateRewardValProperty.GetValue();
			}
			set
			{
				_privateRewardValProperty.SetValue(value, false);
			}
		}
		
		/// <summary>
		/// IconScale and IconEuler return whole Vector3 structs. Changing one axis means reading
		/// the vector into a local, editing it and assigning it back.
		/// </summary>
		public Vector3 IconScale
		{
			get
			{
				return _privateIconScaleProperty.GetValue();
			}
			set
			{
				_privateIconScaleProperty.SetValue(value, false);
			}
		}
		
		public Vector3 IconEuler
		{
			get
			{
				return _privateIconEulerProperty.GetValue();
			}
			set
			{
				_privateIconEulerProperty.SetValue(value, false);
			}
		}
		//GENERATE END

	}
}
