/*
 * Animates one speed-line sprite. UpdateParam supplies shared settings and BeginMove places the
 * sprite at a random start point. Each Update then tilts it according to its position, fades its
 * alpha in and slides it along its local x axis for MoveTime seconds. When the pass ends, it
 * restarts while IsActive is set and otherwise deactivates its own object, which lets lines finish
 * their current pass after a stop.
 */
using UnityEngine;
using UnityEngine.Serialization;

/// <summary>
/// \u6bcf\u4e00\u4e2a\u901F\u5EA6\u7EBF\u9009\u88C5\u4E0B\u8FB9\u7684\u811A\u672C
/// </summary>
public class SpeedLine : MonoBehaviour
{
    private SpeedLineParams _params;
    private float currentMoveTime = 0;
    [FormerlySerializedAs("alphaRadio")]
    public float AlphaRadio = 0.8f;

    /// <summary>
    /// \u5F53\u524D\u662F\u542F\u7528\u72B6\u6001
    /// </summary>
    [FormerlySerializedAs("isActive")]
    public bool IsActive = false;
    [FormerlySerializedAs("color")]
    public Color Color = Color.white;
    private Vector3 localEulerAngles;
    private float moveTime;
    private SpriteRenderer spriteRender;
    void Awake()
    {
        spriteRender = GetComponent<SpriteRenderer>();
        localEulerAngles = transform.localEulerAngles;
    }
    void Update()
    {
        // Stays idle until UpdateParam has run; BeginMove also reads _params and needs it set
        // first.
        if (_params == null)
        {
            return;
        }
        Vector3 pos = transform.localPosition;

        // Measures the angle between the position and the horizontal axis, from 0 to 90 degrees;
        // e.g. local (3, 4) gives about 53.1.
        float rodtate = Vector3.Angle(new Vector3(pos.x, 0, 0), new Vector3(pos.x, pos.y, 0));
        localEulerAngles.x = rodtate;
        transform.localEulerAngles = localEulerAngles;


        if (currentMoveTime < moveTime)
        {
            // Alpha rises by ColorGene per second and is clamped, then scaled by AlphaRadio every
            // frame, so it levels off below 1. With 0.8 it settles near four times the per-frame
            // step, since a = 0.8(a + d) gives a = 4d.
            Color.a = Mathf.Clamp01(Color.a + Time.deltaTime * _params.ColorGene);
            Color.a *= AlphaRadio;
            SetColor(Color);
            currentMoveTime += Time.deltaTime;
            transform.Translate(new Vector3(_params.Speed * Time.deltaTime, 0, 0));
        }
        else
        {
            if (IsActive)
            {
                BeginMove();
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
    }


    /// <summary>
    /// \u8BBE\u7F6E\u8FD9\u4E00\u5E27\u7684sprite\u9279\u6548\u7684\u8FB9\u89C6
    /// </summary>
    void SetColor(Color newCol)
    {
        spriteRender.color = newCol;
    }
    /// <summary>
    /// \u6BCF\u4E00\u4E2A\u901F\u5EA6SpeedLine\u7684\u8D77\u70B9\u4F4D\u7F6E
    /// </summary>
    public void BeginMove()
    {
        Color.a = 0f;
        Vector3 target = 45f * _params.Gene * Random.onUnitSphere;

        // A start point within Width of the center on both x and y is pushed sideways to a random
        // x from the begin range, with a random sign; y is kept.
        if (Mathf.Abs(target.x) < _params.Width && Mathf.Abs(target.y) < _params.Width)
        {
            target.x = Random.Range(_params.BeginPosXMin, _params.BeginPosXMax);
            if (Random.value > 0.5)
            {
                target.x *= -1;
            }
        }
        target.z = Random.Range(_params.BeginPosZMin, _params.BeginPosZMax);

        transform.localPosition = target;
        moveTime = _params.MoveTime;
        currentMoveTime = 0;
        SetColor(Color);
    }

    /// <summary>
    /// \u66F4\u65B0
    /// </summary>
    public void UpdateParam(SpeedLineParams speedLineParams)
    {
        _params = speedLineParams;
        Color = _params.LineColor;
        // Each line draws its own fade ratio, so the lines differ in brightness.
        AlphaRadio = Random.Range(_params.AlphaRadioMin, _params.AlphaRadioMax);
    }
}
