/*
 * Creates a child instance either from the Prefab reference or, if that is null, from PrefabPath
 * through Loader.UIPrefabLoader. It then sets the child's sibling index, rotation and scale, and
 * optionally its position and size.
 */
using UnityEngine;

public class PrefabLoader : MonoBehaviour
{
    public GameObject Prefab;
    public string PrefabPath;
    public bool LoadOnAwake = true;
    public int SiblingIndex;
    public Vector3 Position = Vector3.zero;
    public bool ResetPos;
    public Quaternion Rotation = Quaternion.identity;
    public Vector3 Scale = Vector3.one;
    public Vector2 SizeDelta;
    [InspectorReadOnly]
    public GameObject Go;
    void Awake()
    {
        if (LoadOnAwake)
        {
            LoadPrefab();
        }
    }
    [InspectorButton("")]
    public void LoadPrefab()
    {
        // While Go is set, LoadPrefab does nothing, so the child is never created twice.
        if (Go == null)
        {
            if (Prefab != null)
            {
                Go = Instantiate(Prefab, transform);
                Go.name = Prefab.name;
            }
            else if(!string.IsNullOrEmpty(PrefabPath))
            {
                Go = Instantiate<GameObject>(Loader.UIPrefabLoader(PrefabPath),transform);
                Go.name = PrefabPath;

            }
            if (Go != null)
            {
                Go.transform.SetSiblingIndex(SiblingIndex);
                // Position is applied only when ResetPos is set. Rotation and scale are always
                // applied.
                if(ResetPos)
                    Go.transform.localPosition = Position;
                Go.transform.localRotation = Rotation;
                Go.transform.localScale = Scale;
                // A zero SizeDelta keeps the prefab's own size. A nonzero one requires the child
                // to have a RectTransform.
                if (SizeDelta != Vector2.zero)
                    Go.GetComponent<RectTransform>().sizeDelta = SizeDelta;
                
            }
        }
    }

    [InspectorButton(InspectorDiplayMode.DisplayInPlayMode)]
    public void DestroyPrefab()
    {
        // Acts only outside play mode. After DestroyImmediate, Unity's null check on Go is true,
        // so LoadPrefab can build a fresh child.
        if(!Application.isPlaying)
        {
           if(Go!=null)
            {
                DestroyImmediate(Go);
            }
        }
    }

}
