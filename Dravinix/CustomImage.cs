using UnityEngine.UI;

/// <summary>
/// The game's UGUI image of buttons with a fixed size (see ButtonLayoutGroup).
/// </summary>
public class CustomImage : Image
{
}
