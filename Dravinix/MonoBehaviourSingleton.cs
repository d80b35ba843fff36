/// <summary>
/// MonoSingleton with an Init hook, called once when the object is taken up. It shares the one
/// instance of MonoSingleton&lt;T&gt;, so MonoBehaviourSingleton&lt;X&gt;.inst works for any
/// MonoSingleton X.
/// </summary>
public abstract class MonoBehaviourSingleton<T> : MonoSingleton<T> where T : MonoSingleton<T>
{
    protected override void Construct()
    {
        Init();
    }

    public virtual void Init()
    {
    }
}
