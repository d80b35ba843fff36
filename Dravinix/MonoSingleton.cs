using UnityEngine;

/// <summary>
/// One component of type T for the whole game. Inst (and inst, InstAC) hands back the same object
/// every time: the one already in the scene, else a new GameObject named after T. Construct runs
/// once when the object is taken up; Release runs when it is destroyed, after which Inst makes a
/// new one. Keeping it across scene loads (DontDestroyOnLoad) is up to the subclass.
/// </summary>
public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    static T _inst;

    public static T Inst
    {
        get
        {
            if (_inst == null)
            {
                T found = FindObjectOfType<T>();
                if (found == null)
                {
                    found = new GameObject(typeof(T).Name).AddComponent<T>();
                }
                TakeUp(found);
            }
            return _inst;
        }
    }

    public static T inst { get { return Inst; } }

    public static T InstAC { get { return Inst; } }

    public static bool Exist()
    {
        return _inst != null;
    }

    static void TakeUp(T one)
    {
        // Awake of a new component may already have taken it up.
        if (_inst == null)
        {
            _inst = one;
            one.Construct();
        }
    }

    // Subclasses that declare their own Awake or OnDestroy replace these, as Unity calls only one.
    void Awake()
    {
        TakeUp((T)this);
    }

    void OnDestroy()
    {
        if (_inst == this)
        {
            Release();
            _inst = null;
        }
    }

    protected virtual void Construct()
    {
    }

    public virtual void Release()
    {
    }
}
