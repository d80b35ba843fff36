/*
 * Base component for a unit's hierarchy. OnValidate fills Root and Model with this transform, and
 * UnitManager and MissileTarget from sibling components, but only where they are unset. Build and
 * destroy switch the IsBuild flag, and reset hides the root object. DestroyOrHideGameObject keeps
 * the root hidden for reuse when lives remain in an online game, and destroys it otherwise.
 */
using System.Collections.Generic;
using UnityEngine;
using XLua;
using Photon;

namespace Dravinix
{
    public abstract class UnitHierarchyKeeper : UnityEngine.MonoBehaviour
    {
        public Transform Root;
        public Transform Model;

        public GameObject RootObj
        {
            get
            {
                // RootObj returns null while Root is unassigned, so callers such as ResetUnit need
                // Root set first.
                if (Root != null)
                {
                    return Root.gameObject;
                }

                return null;
            }
        }

        protected int UnitId;
        public UnitManager UnitManager;
        public MissileTarget MissileTarget;

        protected bool IsBuild;

        protected virtual void OnValidate()
        {
            if (Root == null)
            {
                Root = transform;
            }
            if (Model == null)
            {
                Model = transform;
            }
            if (UnitManager == null)
            {
                UnitManager = GetComponent<UnitManager>();
            }
            if (MissileTarget == null)
            {
                MissileTarget = GetComponent<MissileTarget>();
            }
        }

        public virtual void BuildUnit(Dictionary<byte, object> parameters, bool revive)
        {
            IsBuild = true;
        }

        public virtual void DestroyUnit()
        {
            IsBuild = false;
        }

        public virtual void ResetUnit()
        {
            RootObj.SetActive(false);
        }

        protected void DestroyOrHideGameObject()
        {
            // Example: with LifeCount 2 in an online game, the object is only deactivated. With
            // LifeCount 0, or offline, it is destroyed.
            if (UnitManager.Action.LifeCount > 0 && GameRoomMgr.Inst.IsOnlineGame())
            {
                RootObj.SetActive(false);
            }
            else
            {
                Object.Destroy(RootObj);
            }
        }
    }
}
