/*
 * A static key-value store with two lifetimes: scene scope lives in a dictionary on the singleton
 * instance, and game scope lives in a static dictionary shared by every instance. Putting null
 * removes the key, Get returns null for an absent key, and Pop returns and removes in one step, so
 * null always reads as absent. Scene-scope calls go through inst, while game-scope calls never
 * touch the instance.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Json相关 data数据管理，主要用于游戏内部的非SceneRoot层同步
/// </summary>
public class SGData : MonoSingleton<SGData>
{
    public enum DataScope
    {
        Scene,
        Game
    }

    Dictionary<string, object> sceneScopeDataDic = new Dictionary<string, object>();
    static Dictionary<string, object> gameScopeDataDic = new Dictionary<string, object>();

    static void PutVal(Dictionary<string, object> dic, string key, object value)
    {
        if (value == null)
        {
            if (dic.ContainsKey(key))
            {
                dic.Remove(key);
            }
        }
        else
        {
            dic[key] = value;
        }
    }
    static object GetVal(Dictionary<string, object> dic, string key)
    {
        if (dic.ContainsKey(key))
        {
            return dic[key];
        }
        return null;
    }
    static object PopVal(Dictionary<string, object> dic, string key)
    {
        if (dic.ContainsKey(key))
        {
            object v = dic[key];
            dic.Remove(key);
            return v;
        }
        return null;
    }

    static Dictionary<string, object> GetDataDic(DataScope scope)
    {
        if (scope == DataScope.Scene)
        {
            return inst.sceneScopeDataDic;
        }
        else
        {
            return gameScopeDataDic;
        }
    }

    public static void Put(string key, object value, DataScope scope = DataScope.Scene)
    {
        PutVal(GetDataDic(scope), key, value);
    }

    public static object Get(string key, DataScope scope = DataScope.Scene)
    {
        return GetVal(GetDataDic(scope), key);
    }
    public static object Pop(string key, DataScope scope = DataScope.Scene)
    {
        return PopVal(GetDataDic(scope), key);
    } 

	/// <summary>
	/// Only the scene dictionary is dropped, and game-scope data stays in the static dictionary.
	/// </summary>
	public override void Release()
	{
        sceneScopeDataDic = null;
    }
}
