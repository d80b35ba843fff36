/*
 * Keeps one lazily created instance per manager type T. The first Inst access builds it and loads
 * its config, MakeSureExist builds it without loading, and ManualReload builds it if needed and
 * then always reloads.
 */
using UnityEngine;

/// <summary>
/// 配置数据的Manager基类，基于访问到时间加载，目前的策略是永远不会自动释放数据
/// 增加了手动重新加载的函数
/// </summary>
public abstract class DataMgrSingleton<T> where T : DataMgrSingleton<T> , new()
{
    /// <summary>
    /// Each closed generic type has its own static field, so every manager holds a separate
    /// instance.
    /// </summary>
    static T _inst;

    protected abstract void LoadConfig();

    protected DataMgrSingleton()
    {
    }
 
    public static T Inst
    {
        get
        {
            if (_inst == null)
            {
                _inst = new T();
                // The field is assigned before loading starts. Because of this, a nested Inst call
                // made during LoadConfig gets this same instance and does not create a second one.
                _inst.LoadConfig();
            }
            return _inst;
        }
    }

    public static bool IsExist
    {
        get
        {
            return _inst != null;//exist if not null
        }
    }

    //如果不存在，则创建，创建后不会自动读取配置文件，与Inst不同，不推荐使用
    public static void MakeSureExist()
    {
        if(_inst == null)
        {           
            _inst = new T();
        }        
    }

    //如果不存在则创建，然后重新读取配置文件
    public static void ManualReload()
    {
        if (_inst == null)
        {
            _inst = new T();
        }
        _inst.ReloadConfig();
    }

    public void ReloadConfig()
    {
        LoadConfig();
    }
}
