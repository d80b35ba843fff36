/*
 * Keeps the screen size, the root canvas size, the ratio between their heights and the screen
 * centre. Update recomputes these about once per second, so resolution changes are picked up. The
 * conversion methods map between screen pixels, measured from a corner, and UI units centred on
 * the root canvas.
 */
using GameFramework;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Provides information about the screen size.
/// </summary>
[DefaultExecutionOrder(int.MaxValue)]
public class ScreenHelper : MonoSingleton<ScreenHelper>
{
    public float ScreenToUIScale { get; private set; }
    public float UIToScreenScale { get; private set; }

    public Vector2 ScreenSize;

    public Vector2 UISize;

    public Vector3 ScreenCenter { get; private set; }

    protected override void Construct()
    {
        ScreenSize.x = Screen.width;
        ScreenSize.y = Screen.height;
        var rect = transform.root.GetComponent<RectTransform>();
        UISize = rect.sizeDelta;

        // Only heights set the scale; a 1920-unit-tall UI on a 960-pixel screen gives 2, and
        // UIToScreenScale gives 0.5.
        ScreenToUIScale = UISize.y / ScreenSize.y;
        UIToScreenScale = 1 / ScreenToUIScale;

        ScreenCenter = new Vector3(ScreenSize.x * 0.5f, ScreenSize.y * 0.5f, 0);
    }

    public override void Release()
    {
    }

    private float _lastUpdateTime;
    private const float UpdateInterval = 1;

    void Update()
    {
        if (Time.time - _lastUpdateTime > UpdateInterval)
        {
            _lastUpdateTime = Time.time;
            Construct();
        }
    }

    public Vector2 ScreenToUISpace(Vector2 position)
    {
        // Scales to UI units and moves the origin to the centre; on that screen, pixel (480, 480)
        // becomes (960, 960) minus half of UISize.
        position = position * ScreenToUIScale;
        position.x -= UISize.x / 2;
        position.y -= UISize.y / 2;
        return position;
    }

    public Vector2 UIToScreenSpace(Vector2 position)
    {
        position = position / ScreenToUIScale;
        position.x += ScreenSize.x / 2;
        position.y += ScreenSize.y / 2;
        return position;
    }

    public Vector2 ViewToUISpace(Vector2 position)
    {
        // Takes normalized 0–1 coordinates, so (0.5, 0.5) maps to (0, 0).
        position = Vector2.Scale(position , UISize);
        position.x -= UISize.x / 2;
        position.y -= UISize.y / 2;
        return position;
    }
}
