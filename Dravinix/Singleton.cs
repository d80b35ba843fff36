/*
 * Gives each concrete T one lazily created instance. The first read of inst or Inst runs new T(),
 * and later reads return that same object. Exist reports whether the instance has been made
 * without creating it.
 */
using UnityEngine;


/// <summary>
/// 单体
/// 不继承自monobehaiver，因此这个单例不会自动释放，需要手动释放
/// </summary>
public abstract class Singleton<T> where T : Singleton<T>, new() {

    protected Singleton()
    {

    }

    /// <summary>
    /// Being a static field in a generic class, each closed type Singleton&lt;T&gt; has its own
    /// separate field.
    /// </summary>
    private static T _Instance = null;

    /// <summary>
    /// The same object as inst.
    /// </summary>
    public static T Inst
    {
        get { return inst; }
    }

    public static T inst
    {
        get
        {
            // The check and the assignment run without a lock.
            if (_Instance == null)
            {
                _Instance = new T();
            }
            return _Instance;
        }
    }

    public static bool Exist()
    {
        return _Instance != null;
    }

}
