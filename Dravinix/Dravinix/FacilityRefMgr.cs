/*
 * Maps integer ids to facility scene objects through an inspector-filled array held by a singleton
 * manager. FindFacility looks entries up by id, and Start moves every facility object onto the
 * terrain layer unless the current battle mode is base defense.
 */
using System;
using UnityEngine;
using Dravinix;

namespace Dravinix
{
    [Serializable]
    public class FacilityRef
    {
        public GameObject obj;
        public int id;
    }

    public class FacilityRefMgr : MonoSingleton<FacilityRefMgr>
    {
        /// <summary>
        /// The array must be assigned before FindFacility or Start runs, because iterating a null
        /// array with foreach throws.
        /// </summary>
        public FacilityRef[] items;

        protected override void Construct() { }
        public override void Release() { }

        /// <summary>
        /// Does a linear scan and returns the first entry whose id matches, so with duplicate ids
        /// the earlier one wins; returns null when nothing matches.
        /// </summary>
        public FacilityRef FindFacility(int id)
        {
            foreach (var item in items)
            {
                if (item.id == id)
                    return item;
            }
            return null;
        }


        void Start ()
        {
            // Outside base-defense battles the facilities are moved to the terrain layer; in base
            // defense they keep whatever layer they already have.
            if (!GameModeHelper.IsBaseDefenseBattle(BattleContext.GameMode))
            {
                foreach (var item in items)
                {
                    // Null entries, and entries with no object, are skipped.
                    if (item != null && item.obj != null)
                    {
                        item.obj.layer = LayerMgr.Layer_Terrain;
                    }
                }
            }
        }
        

	}
}
