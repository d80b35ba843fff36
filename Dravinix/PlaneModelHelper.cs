/*
 * Editor tool that copies a plane's setup from sourceTrans's hierarchy onto targetTrans's.
 * CloneComponent maps every active transform under each root to its path relative to that root and
 * pairs source and target transforms whose paths match. It then copies shared materials, adds
 * PlaneObjectToWorld, and copies RudderControl and RotateWing settings. Finally it copies the
 * root's name, local position and scale, removes the target's Animator, and clears both
 * references. FindMatch must run before the Set steps, which only walk matchList. SetOther reads
 * both roots, so it must run before they are cleared.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;

/// <summary>
/// 生成飞机模型工具
/// </summary>
public class PlaneModelHelper : MonoBehaviour
{
    /// <summary>
    /// 需要复制的Transform
    /// </summary>
    public Transform sourceTrans;
    /// <summary>
    /// Receives the copied settings; the source hierarchy is only read.
    /// </summary>
    public Transform targetTrans;

    /// <summary>
    /// Keyed by transform with its path below the root as value; the root itself maps to an empty
    /// string, so the two roots always pair with each other.
    /// </summary>
    private Dictionary<Transform, string> sourceDetail = new Dictionary<Transform, string>();
    private Dictionary<Transform, string> targetDetail = new Dictionary<Transform, string>();

    /// <summary>
    /// Rebuilt by each FindMatch call and read by every Set step.
    /// </summary>
    private List<MacthPair> matchList = new List<MacthPair>(); 

    [ContextMenu("CloneComponent")]
    public void CloneComponent()
    {
        ParseTransform(sourceDetail,sourceTrans);
        ParseTransform(targetDetail, targetTrans);
        FindMatch();
        SetMaterial();
        SetComponent_PlaneObjectToWorld();
        SetComponent_RudderControl();
        SetComponent_RotateWing();
        SetOther();
        // Both roots must be reassigned before the next clone.
        sourceTrans = null;
        targetTrans = null;
    }

    /// <summary>
    /// 其它细节
    /// </summary>
    private void SetOther()
    {
        targetTrans.name = sourceTrans.name;
        // Local position and scale are copied, but local rotation is not.
        targetTrans.localPosition = sourceTrans.localPosition;
        targetTrans.localScale = sourceTrans.localScale;

        Animator anim = targetTrans.GetComponent<Animator>();
        if (anim != null)
            GameObject.DestroyImmediate(anim);
    }

    /// <summary>
    /// 设置材质
    /// </summary>
    private void SetMaterial()
    {
        foreach (var pair in matchList)
        {
            MeshRenderer source = pair.fromTrans.GetComponent<MeshRenderer>();
            MeshRenderer target = pair.toTrans.GetComponent<MeshRenderer>();

            if (source != null && target != null)
            {
                // Assigning sharedMaterial makes the target use the same material asset rather
                // than an instance.
                target.sharedMaterial = source.sharedMaterial;
            }
        }
    }

    private void SetComponent_PlaneObjectToWorld()
    {
        foreach (var pair in matchList)
        {
            PlaneObjectToWorld source = pair.fromTrans.GetComponent<PlaneObjectToWorld>();
            if (source != null)
            {
                PlaneObjectToWorld target = pair.toTrans.GetComponent<PlaneObjectToWorld>();
                if (target == null)
                {
                    // PlaneObjectToWorld is only added where missing; no fields are copied.
                    target = pair.toTrans.gameObject.AddComponent<PlaneObjectToWorld>();
                }
            }
        }
    }
    /// <summary>
    /// 设置方向舵组件
    /// </summary>
    private void SetComponent_RudderControl()
    {
        foreach (var pair in matchList)
        {
            RudderControl source = pair.fromTrans.GetComponent<RudderControl>();
            if (source != null)
            {
                RudderControl target = pair.toTrans.GetComponent<RudderControl>();
                if (target == null)
                {
                    // Adds the component if missing, then copies eleven fields; any other fields
                    // keep the target's existing or default values.
                    target = pair.toTrans.gameObject.AddComponent<RudderControl>();
                }
                target.isLeft = source.isLeft;
                target.isHorizontal = source.isHorizontal;
                target.isTail = source.isTail;
                target.isWing = source.isWing;
                target.isTailAndWing = source.isTailAndWing;
                target.inverseTail = source.inverseTail;
                target.maxRotateAngleWing = source.maxRotateAngleWing;
                target.maxRotateAngleTail = source.maxRotateAngleTail;
                target.angleRatio = source.angleRatio;
                target.speedDownEffect = source.speedDownEffect;
                target.speedDownAngle = source.speedDownAngle;
            }
        }
    }

    /// <summary>
    /// 设置翅膀旋转组件
    /// </summary>
    private void SetComponent_RotateWing()
    {
        foreach (var pair in matchList)
        {
            RotateWing source = pair.fromTrans.GetComponent<RotateWing>();
            if (source != null)
            {
                RotateWing target = pair.toTrans.GetComponent<RotateWing>();
                if (target == null)
                {
                    target = pair.toTrans.gameObject.AddComponent<RotateWing>();
                }
                // Only isLeft is copied for RotateWing.
                target.isLeft = source.isLeft;
            }
        }
    }

    /// <summary>
    /// 查找匹配
    /// </summary>
    private void FindMatch()
    {
        // Clearing drops pairs from a previous run, whose transforms may belong to other
        // hierarchies.
        matchList.Clear();
        foreach (var pair in sourceDetail)
        {
            foreach (var target in targetDetail)
            {
                // Each source takes the first target with the same path and stops, so siblings
                // with the same name, e.g. two children called Wing that both give /Wing, pair
                // with one target picked by enumeration order.
                if( target.Value == pair.Value)
                {
                    MacthPair mp = new MacthPair();
                    mp.fromTrans = pair.Key;
                    mp.toTrans = target.Key;
                    matchList.Add(mp);
                    break;
                }
            }
        }
        Debug.Log("Find match :" + matchList.Count);
        foreach (var pair in matchList)
        {
            Debug.Log(pair.fromTrans.name + "  : " + pair.toTrans.name);
        }
    }

    private void ParseTransform(Dictionary<Transform,string> dic, Transform trans)
    {
        dic.Clear();
        if (trans != null)
        {
            // The array includes trans itself and skips inactive objects, so inactive parts never
            // get matched.
            Transform[] alls = trans.GetComponentsInChildren<Transform>(false);
            foreach (var t in alls)
            {
                string path =GetPath(t,trans);
                // The indexer overwrites rather than throwing if a transform appears again.
                dic[t] = path;
            }
        }
    }

    private string GetPath(Transform trans,Transform root)
    {
        // Builds the path from the leaf upward, prepending /name until root is reached, e.g. root
        // R with child Body and grandchild Wing gives /Body/Wing for Wing. If root is not an
        // ancestor, the walk goes to the top of the scene.
        string path = string.Empty;
        while( trans != null)
        {
            if (root == trans)
                break;
            path = "/" + trans.name + path;
            trans = trans.parent;
        }
        return path;
    }

    #region class
    /// <summary>
    /// One source-to-target transform pairing.
    /// </summary>
    private class MacthPair
    {
        public Transform fromTrans;
        public Transform toTrans;
    }
    #endregion
    
}
