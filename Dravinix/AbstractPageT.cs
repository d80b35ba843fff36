using System;

/// <summary>
/// A page with a mode: StandardModel, made in Awake by the mode's constructor that takes this page.
/// </summary>
public abstract class AbstractPage<T> : AbstractPage where T : AbstractMode
{
    public T StandardModel { get; private set; }

    protected override void Awake()
    {
        StandardModel = (T)Activator.CreateInstance(typeof(T), new object[] { this });
        base.Awake();
    }
}
