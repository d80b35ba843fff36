using UnityEngine.UI;

/// <summary>
/// UGUI image of buttons with a fixed size (see ButtonLayoutGroup).
/// </summary>
public class AdvancedImage : Image
{
}
