/*
 * Runs the flag mode. Flag and base data arrive through UpdateBattleFlag and UpdateBattleFlagBase.
 * Once the mission starts, a coroutine waits for all three arrays and spawns one flag object per
 * flag and one light base per light base. Each flag is registered with the minimap, target markers
 * and radar before the online flag manager starts. Later flag updates write into the existing
 * array and re-run setup on spawned keepers, and team scores come from battlefield info.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Photon
{
    using Dravinix;
    public class CFBController : BaseOnlineMissionController, ICampScore
    {
        /// <summary>
        /// Sized for two flags. Flags and FlagBases are read at the same index, so all three must
        /// line up by position.
        /// </summary>
        private FlagHierarchyKeeper[] _flagKeepers = new FlagHierarchyKeeper[2];

        public BattleFlag[] Flags;

        public BattleFlagBase[] FlagBases;

        public BattleFlagBase[] FlagLightBases;

        public int RedScore { get; private set; }
        public int BlueScore { get; private set; }

        private void WarnFlagEvent(string txtMsg, bool isMate)
        {
            UnitsAudioHelper.PlayeUIClip("IngameFlagHint");
            string flagInfo = LocalizeUtils.GetFlagInfo(txtMsg, isMate);
            MonoSingleton<TextManager>.Inst.ShowFlagInfo(flagInfo);
        }

        protected override void MissionStart()
        {
            base.MissionStart();
            // Spawning runs as a coroutine because the flag data may not have arrived yet when the
            // mission starts.
            base.StartCoroutine(this.InitFlag());
        }

        private IEnumerator InitFlag()
        {
            // The update handlers fill these arrays, possibly after the mission has started, so
            // spawning waits until all three are set.
            while (Flags == null || FlagBases == null || FlagLightBases == null)
            {
                yield return null;
            }
            for (int i = 0; i < Flags.Length; i++)
            {
                BattleFlag battleFlag = Flags[i];
                GameObject prefab = Loader.GameEctPrefabLoader("Flag");
                GameObject gameObject = UnityEngine.Object.Instantiate(prefab, battleFlag.position, Quaternion.identity);
                gameObject.name = $"Flag({battleFlag.camp})";
                gameObject.transform.localScale = Vector3.one;
                // The keeper is kept so that UpdateBattleFlag can call SetUp on it again when flag
                // data changes.
                _flagKeepers[i] = gameObject.GetComponent<FlagHierarchyKeeper>();
                _flagKeepers[i].SetUp(battleFlag, FlagBases[i]);
                MonoSingleton<MiniMapManager>.Inst.RegisterFlag(_flagKeepers[i]);
                MonoSingleton<TargetRectMgr>.Inst.RegisterFlag(_flagKeepers[i]);
                MonoSingleton<Radar>.Inst.RegisterFlag(_flagKeepers[i]);
            }
            BattleFlagBase[] flagLightBases = FlagLightBases;
            foreach (BattleFlagBase battleFlagBase in flagLightBases)
            {
                GameObject prefab2 = Loader.GameEctPrefabLoader("FlagLightBase");
                GameObject gameObject2 = UnityEngine.Object.Instantiate(prefab2, battleFlagBase.position, Quaternion.identity);
                gameObject2.name = $"FlagLightBase({battleFlagBase.camp})";
                gameObject2.transform.localScale = Vector3.one;
                FlagLightBaseHierarchyKeeper component = gameObject2.GetComponent<FlagLightBaseHierarchyKeeper>();
                component.SetUp(battleFlagBase);
            }
            // Starts the online flag manager only after every flag and light base object exists.
            BattleFlagMgr.StartOnline(this);
        }

        private void UpdateBattleFlag(BattleFlag[] battleFlags)
        {
            // The first update adopts the incoming array. Later updates copy camp, position,
            // status and hash code into the existing entries instead of replacing the array.
            if (Flags == null)
            {
                Flags = battleFlags;
            }
            else
            {
                for (int i = 0; i < battleFlags.Length; i++)
                {
                    Flags[i].camp = battleFlags[i].camp;
                    Flags[i].position = battleFlags[i].position;
                    Flags[i].flagStatus = battleFlags[i].flagStatus;
                    Flags[i].hashCode = battleFlags[i].hashCode;
                }
            }
            for (int j = 0; j < Flags.Length; j++)
            {
                // Keepers stay null until InitFlag spawns them, so updates that arrive earlier
                // only store the data.
                if (_flagKeepers[j] != null)
                {
                    BattleFlag flag = Flags[j];
                    _flagKeepers[j].SetUp(flag, FlagBases[j]);
                }
            }
            // The merged flags are published to the battle context on every update, whether they
            // have been spawned or not.
            BattleContext.SetCaptureFlag(Flags);
        }

        private void UpdateBattleFlagBase(object[] objects)
        {
            // Element 0 must hold the flag bases and element 1 the light bases. The wrong type
            // gives null, which keeps InitFlag waiting.
            FlagBases = (objects[0] as BattleFlagBase[]);
            FlagLightBases = (objects[1] as BattleFlagBase[]);
        }

        public override void UpdateBattlefieldInfo(Dictionary<byte, int> info)
        {
            // Red and blue scores come from byte keys 149 and 150; a missing key throws
            // KeyNotFoundException.
            RedScore = info[149];
            BlueScore = info[150];
        }
    }
}
