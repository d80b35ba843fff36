/*
 * Splits every battlefield player into two lists by camp and passes each list, together with one
 * of the two bound collections, to Set. The local player's camp feeds LeftAttribute and every
 * other player feeds RightAttribute. This runs once from Awake, so the lists reflect the players
 * present when the context is created.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Photon;
using Dravinix;
using UIBinding;

public partial class AddPropertiesContext : UGUIMonoContext
{
    /// <summary>
    /// Pairs a ParameterType with a float amount.
    /// </summary>
    private class AddProperty
    {
        public ParameterType Type;
        public float Value;

        public AddProperty(ParameterType type, float value)
        {
            Type = type;
            Value = value;
        }
    }

    #region 数据绑定集合
    private readonly UIBinding.Collection<DataAttributeText> _privateLeftAttribute = new UIBinding.Collection<DataAttributeText>();
    private readonly UIBinding.Collection<DataAttributeText> _privateRightAttribute = new UIBinding.Collection<DataAttributeText>();

    public UIBinding.Collection<DataAttributeText> LeftAttribute
    {
        get
        {
            return _privateLeftAttribute;
        }
    }
    public UIBinding.Collection<DataAttributeText> RightAttribute
    {
        get
        {
            return _privateRightAttribute;
        }
    }
    #endregion

    protected override void Awake()
    {
        base.Awake();
        SetAttribute();
    }

    private void SetAttribute()
    {
        List<PlayerAgent> leftCamp = new List<PlayerAgent>();
        List<PlayerAgent> rightCamp = new List<PlayerAgent>();
        foreach (var iter in MonoSingleton<BattlefieldMgr>.Inst.AllPlayers)
        {
            // Only an exact match with the local camp goes left; every other camp value lands on
            // the right, not just a single opposing camp.
            if (iter.Camp == MonoSingletonAC<GameRoomMgr>.Inst.MyCamp)
                leftCamp.Add(iter);
            else
                rightCamp.Add(iter);
        }
        Set(leftCamp, LeftAttribute);
        Set(rightCamp, RightAttribute);
    }
}
