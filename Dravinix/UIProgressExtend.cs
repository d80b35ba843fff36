/*
 * Splits a fixed total width between a filled sprite (left) and an empty sprite (right) by a
 * completion value clamped to 0..1. Example: width 80 and value 0.25 give left 20 and right 60.
 */
using UnityEngine;
using MyDebug;


    /// <summary>
    ///  进度条控制
    /// 
    ///  任意时刻最多两个组件，一个进度条，一个空条
    ///  拼接成上下两条可能有一部分是重合的
    /// </summary>
public class UIProgressExtend : MonoBehaviour {

    //空条
    public UISprite right;
    //进度条
    public UISprite left;

    //当前完成度
    private float m_value;

    public int width = 80;


    public float value {
        set
        {
            m_value = value;
            m_value = Mathf.Clamp01(m_value);
            left.width = Mathf.RoundToInt(width * m_value);
            right.width = Mathf.RoundToInt((1-m_value)*width);
        }
        get
        {
            return m_value;
        }
    }


    [ContextMenu("SetValue")]
    public void SetValue()
    {
        value = Random.Range(0f,1f);
        MyDebug.Debug.Log(value);
    }
}
