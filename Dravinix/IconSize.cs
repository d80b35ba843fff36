/*
 * Singleton holding two lists, icon names and icon sizes, each with an initial capacity of 95.
 * Release does nothing.
 */
using System.Collections.Generic;


public class IconSize : MonoSingleton<IconSize>
{
    public List<string> iconNames = new List<string>(95);
    public List<UnityEngine.Vector2> iconSizes = new List<UnityEngine.Vector2>(95);

    public override void Release()
    {
    }
}
