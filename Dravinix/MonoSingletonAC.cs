/// <summary>
/// MonoSingleton whose Inst creates the object when none exists (AC: auto create); it shares the
/// one instance of MonoSingleton&lt;T&gt;.
/// </summary>
public abstract class MonoSingletonAC<T> : MonoSingleton<T> where T : MonoSingleton<T>
{
}
