/*
 * Abstract Unity component that lazily spawns the "Prompt" UI prefab as a child of its own object
 * and shows or hides it, with subclasses supplying the parameterless Refresh that decides when.
 * Refresh(bool) runs Create, which builds and anchors the child only once and leaves it hidden,
 * and then ActiveTip toggles the child's Graphic. When the MarkManager singleton exists, each
 * instance registers with it in Awake and unregisters in OnDestroy, passing inUpdate both times.
 */
using System;
using UnityEngine.UI;
using UnityEngine;
using Object = UnityEngine.Object;
namespace UIMark
{
    public abstract class Mark : MonoBehaviour
    {
        public const string prefabName = "Prompt";

        //key
        public string mainKey;
        public string subKey;
        //是否需要在update里刷新
        public bool inUpdate = false;

        public MarkAnchorPos anchorType;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool m__isCreate;
        /// <summary>
        /// 提示是否已创建
        /// </summary>
        public bool IsCreate
        {
            get { return this.m__isCreate; }

            private set { this.m__isCreate = value; }
        }

        protected RectTransform markTrans;
        protected bool shown = false;

        /// <summary>
        /// Offset from the chosen anchor point. With TopRight both anchors are (1,1), so the
        /// default (38, 38) puts the child's pivot 38 units right of and 38 units above the
        /// parent's top-right corner.
        /// </summary>
        public Vector2 achorPos = new Vector2(38.0F, 38.0F);


        public abstract void Refresh();

        public void Refresh(bool active)
        {
            // After the first successful Create, it returns at once, so repeated Refresh calls
            // only toggle visibility.
            Create();
            ActiveTip(active);
        }

        /// <summary>
        /// 创建提示
        /// </summary>
        protected void Create()
        {
            if (IsCreate)
                return;
            GameObject markObj = Object.Instantiate<GameObject>(Loader.UIPrefabLoader(prefabName));
            // If no object came back, IsCreate stays false and the next Refresh tries again.
            if (markObj != null)
            {
                markObj.transform.SetParent(transform);
                // SetParent(transform) keeps the world pose, so the local values are reset to make
                // the child sit exactly on this object's origin at unit scale.
                markObj.transform.localPosition = Vector3.zero;
                markObj.transform.localRotation = Quaternion.identity;
                markObj.transform.localScale = Vector3.one;
                markTrans = markObj.GetComponent<RectTransform>();
                switch (anchorType)
                {
                    case MarkAnchorPos.Middle:
                        markTrans.anchorMin = new Vector2(0.5F, 0.5F);
                        markTrans.anchorMax = new Vector2(0.5F, 0.5F);
                        break;
                    case MarkAnchorPos.TopRight:
                        markTrans.anchorMin = Vector2.one;
                        markTrans.anchorMax = Vector2.one;
                        break;
                    case MarkAnchorPos.TopLeft:
                        markTrans.anchorMin = Vector2.up;
                        markTrans.anchorMax = Vector2.up;
                        break;
                    case MarkAnchorPos.BottomLeft:
                        markTrans.anchorMin = Vector2.zero;
                        markTrans.anchorMax = Vector2.zero;
                        break;
                    case MarkAnchorPos.BottomRight:
                        markTrans.anchorMin = Vector2.right;
                        markTrans.anchorMax = Vector2.right;
                        break;
                    // Any other value keeps the anchors the prefab was saved with.
                    default:
                        break;
                }
                markTrans.anchoredPosition = achorPos;
                // A fresh marker starts hidden, and Refresh(bool) then applies the requested
                // state.
                ActiveTip(false);
                IsCreate = true;
            }
        }

        /// <summary>
        /// 控制提示显隐
        /// </summary>
        /// <param name="active"></param>
        protected void ActiveTip(bool active)
        {
            if (markTrans != null)
            {
                // Unity UI draws later siblings on top, so moving the marker last keeps it above
                // its siblings while shown.
                if (active)
                    markTrans.transform.SetAsLastSibling();
                Graphic image = markTrans.GetComponent<Graphic>();
                // Without a Graphic nothing is toggled and shown keeps its old value.
                if (image != null)
                {
                    image.enabled = active;
                    shown = active;
                }
            }
        }

        void Awake()
        {
            // inUpdate is read here, so its value has to be in place before Awake, for example as
            // a serialized field.
            if (MonoSingleton<MarkManager>.Exist())
                MonoSingleton<MarkManager>.Inst.Regsiter(this, inUpdate);
        }

        void OnDestroy()
        {
            if (MonoSingleton<MarkManager>.Exist())
                MonoSingleton<MarkManager>.Inst.UnRegister(this,inUpdate);
        }
    }
}
