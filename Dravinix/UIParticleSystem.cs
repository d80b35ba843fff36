using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(ParticleSystem), typeof(RectTransform), typeof(CanvasRenderer))]
[ExecuteInEditMode]
public class UIParticleSystem : MaskableGraphic
{
    private static Dictionary<string, List<UIParticleSystem>> UIParticles = new Dictionary<string, List<UIParticleSystem>>();

    public static bool PlayByID(string ID)
    {
        if (string.IsNullOrEmpty(ID))
            return false;

        if (UIParticles.ContainsKey(ID))
        {
            foreach (var item in UIParticles[ID])
                if (item.isActiveAndEnabled)
                    item.Play();
        }
        return false;
    }

    public static bool StopByID(string ID)
    {
        if (string.IsNullOrEmpty(ID))
            return false;

        if (UIParticles.ContainsKey(ID))
        {
            foreach (var item in UIParticles[ID])
                if (item.isActiveAndEnabled)
                    item.Stop();
        }
        return false;
    }

    static UIParticleSystem()
    {
        UIParticles.Clear();
    }

    protected UIParticleSystem()
    {
    }

    [SerializeField]
    private string m_Id;

    /// <summary>
    /// Unity's built-in particle system
    /// </summary>
    [SerializeField]
    private ParticleSystem m_pSystem;

    [System.NonSerialized]
    private ParticleSystemRenderer m_pRenderer;

    /// <summary>
    /// manually simulating particles
    /// </summary>
    [System.NonSerialized]
    private ParticleSystem.Particle[] m_Particles;

    [System.NonSerialized]
    private ParticleSystem.MainModule m_MainModule;
    [System.NonSerialized]
    private ParticleSystem.TextureSheetAnimationModule m_TextureSheetAnimation;

    private int m_TextureSheetAnimationFrames;
    private Vector2 m_TextureSheetAnimationFrameSize;
    private Material m_CurrentMaterial;
    private Texture m_CurrentTexture;
    private Coroutine m_EmitCoroutine;


    public enum State : byte
    {
        Play, Stop
    }
    public State state;

    public string Id
    {
        get { return m_Id; }
        set {
            if (m_Id == value) return;
            UnRegister();
            m_Id = value;
            Register();
        }
    }

    public void Register()
    {
        if (!string.IsNullOrEmpty(m_Id))
        {
            if (!UIParticles.ContainsKey(m_Id))
            {
                List<UIParticleSystem> ParticleGroup = new List<UIParticleSystem>();
                ParticleGroup.Add(this);
                UIParticles.Add(m_Id,ParticleGroup);
            }
            else
            {
                UIParticles[m_Id].Add(this);
            }
        }
    }

    public void UnRegister()
    {
        if (!string.IsNullOrEmpty(m_Id))
        {
            if (UIParticles.ContainsKey(m_Id))
            {
                UIParticles[m_Id].Remove(this);
            }
        }
    }

    /// <summary>
    /// 开始时自动播放
    /// </summary>
    [SerializeField]
    private bool m_AutoPlay = true;

    public enum AutoPlayMode : byte
    {
        Default, Customize
    }

    [SerializeField]
    private AutoPlayMode m_PlayMode;

    [SerializeField]
    [Range(1, 15)]
    private int m_Count = 1;

    [SerializeField]
    [Range(0.1f, 2)]
    private float m_Intervals = 0.3f;

    [SerializeField]
    private bool m_IgnoreTimeScale;

    UIVertex[] m_Quad = new UIVertex[4];
    Vector4 m_ImageUV = Vector4.zero;


    /// <summary>
    /// 开始时自动播放
    /// </summary>
    public bool AutoPlay
    {
        get { return m_AutoPlay; }
        set { m_AutoPlay = value; } 
    }


    /// <summary>
    ///  自动模式下发射粒子的数量
    /// </summary>
    public int Count
    {
        get { return m_Count; }
        set {  m_Count = value; }
    }

    /// <summary>
    /// 粒子间隔 如居 火焰粒子
    /// </summary>
    public float Intervals
    {
        get { return m_Intervals; }
        set { m_Intervals = value; }
    }


    [SerializeField]
    [Range(1, 15)]
    private int m_MaxParticleCount = 15;

    public int MaxParticleCount
    {
        get { return m_MaxParticleCount; }
        set { m_MaxParticleCount = value; }
    }

    /// <summary>
    /// 是否使用原来粒子效果的颜色?
    /// </summary>
    [Tooltip("是否使用原来粒子效果的颜色?")]
    public bool m_UseParticleColor = true;

    /// <summary>
    /// 和原始颜色混合值 0=无 1=100% 
    /// </summary>
    [Range(0f, 1f)]
    [SerializeField]
    private float m_BlendRatio = 1f;

    public float BlendRatio
    {
        get { return m_BlendRatio; }
        set { m_BlendRatio = value; }
    }

    public RectTransform RectTransform
    {
        get
        {
            return transform as RectTransform;
        }
    }

    public override Texture mainTexture
    {
        get
        {
            return m_CurrentTexture;
        }
    }

    public AutoPlayMode PlayMode
    {
        get { return m_PlayMode; }
        set { m_PlayMode = value; }
    }

    public bool IgnoreTimeScale
    {
        get { return m_IgnoreTimeScale; }
        set { m_IgnoreTimeScale = value; }
    }

    bool Looping
    {
        get
        {
            return m_pSystem != null ? m_pSystem.main.loop : false;
        }
    }

    /// <summary>
    /// 初始化组件信息
    /// </summary>
    protected bool Initialize()
    {
        if (m_pSystem == null)
        {
            m_pSystem = GetComponent<ParticleSystem>();
            if (m_pSystem == null)
            {
                return false;
            }
        }

        if (m_pRenderer == null)
        {
            m_pRenderer = m_pSystem.GetComponent<ParticleSystemRenderer>();
            if (m_pRenderer == null)
            {
                return false;
            }
            m_pRenderer.material = null;
            m_pRenderer.enabled = false;
        }

        m_MainModule = m_pSystem.main;
        if (m_pSystem.main.maxParticles > m_MaxParticleCount) { 
            m_MainModule.maxParticles = m_MaxParticleCount; 
        }

        m_CurrentMaterial = material;

        if (m_CurrentMaterial && m_CurrentMaterial.HasProperty("_MainTex"))
        {
            m_CurrentTexture = m_CurrentMaterial.mainTexture;
            if (m_CurrentTexture == null)
                m_CurrentTexture = Texture2D.whiteTexture;
        }

        material = m_CurrentMaterial;

        m_MainModule.scalingMode = ParticleSystemScalingMode.Hierarchy;

        if (m_Particles == null)
        {
            m_Particles = new ParticleSystem.Particle[m_pSystem.main.maxParticles];
        }
        m_ImageUV = new Vector4(0, 0, 1, 1);

        m_TextureSheetAnimation = m_pSystem.textureSheetAnimation;
        m_TextureSheetAnimationFrames = 0;
        m_TextureSheetAnimationFrameSize = Vector2.zero;
        if (m_TextureSheetAnimation.enabled)
        {
            m_TextureSheetAnimationFrames = m_TextureSheetAnimation.numTilesX * m_TextureSheetAnimation.numTilesY;
            m_TextureSheetAnimationFrameSize = new Vector2(1f / m_TextureSheetAnimation.numTilesX, 1f / m_TextureSheetAnimation.numTilesY);
        }

        return true;
    }

#if !UNITY_EDITOR
    protected override void Awake()
    {
        base.Awake();
        if (!Initialize())
        {
            enabled = false;
        }
        raycastTarget = false;
    }

#endif

    protected override void OnPopulateMesh(VertexHelper vh)
    {
        vh.Clear();

        if (state == State.Stop)
        {
            m_Quad[0] = UIVertex.simpleVert;
            m_Quad[1] = UIVertex.simpleVert;
            m_Quad[2] = UIVertex.simpleVert;
            m_Quad[3] = UIVertex.simpleVert;
            vh.AddUIVertexQuad(m_Quad);
            return;
        }

        if (!gameObject.activeInHierarchy)
            return;

        Vector2 temp = Vector2.zero;
        Vector2 corner1 = Vector2.zero;
        Vector2 corner2 = Vector2.zero;

        var count = m_pSystem.GetParticles(m_Particles); 

        for (int i = 0; i < count; i++)
        {
            ParticleSystem.Particle particle = m_Particles[i];
            Vector2 position = m_MainModule.simulationSpace == ParticleSystemSimulationSpace.Local ? particle.position : base.rectTransform.InverseTransformPoint(particle.position);
            float rotation = -particle.rotation * Mathf.Deg2Rad;
            float rotation90 = rotation + Mathf.PI / 2;
            Color32 color = particle.GetCurrentColor(m_pSystem);

            if (!m_UseParticleColor)
            {
                color = Blend(base.color, color);
            }

            float size = particle.GetCurrentSize(m_pSystem) * 0.5f;
            if (m_MainModule.scalingMode == ParticleSystemScalingMode.Shape)
                position /= canvas.scaleFactor;

            Vector4 imageUV = m_ImageUV;

            if (m_TextureSheetAnimation.enabled)
            {
                float frameProgress = 1 - (particle.remainingLifetime / particle.startLifetime);
                if (m_TextureSheetAnimation.frameOverTime.curveMin != null)
                    frameProgress = m_TextureSheetAnimation.frameOverTime.curveMin.Evaluate(1 - (particle.remainingLifetime / particle.startLifetime));
                else if (m_TextureSheetAnimation.frameOverTime.curve != null)
                    frameProgress = m_TextureSheetAnimation.frameOverTime.curve.Evaluate(1 - (particle.remainingLifetime / particle.startLifetime));
                else if (m_TextureSheetAnimation.frameOverTime.constant > 0)
                    frameProgress = m_TextureSheetAnimation.frameOverTime.constant - (particle.remainingLifetime / particle.startLifetime);

                frameProgress = Mathf.Repeat(frameProgress * m_TextureSheetAnimation.cycleCount, 1);

                int frame = 0;

                switch (m_TextureSheetAnimation.animation)
                {
                    case ParticleSystemAnimationType.WholeSheet:
                        frame = Mathf.FloorToInt(frameProgress * m_TextureSheetAnimationFrames);
                        break;

                    case ParticleSystemAnimationType.SingleRow:
                        frame = Mathf.FloorToInt(frameProgress * m_TextureSheetAnimation.numTilesX);

                        int row = m_TextureSheetAnimation.rowIndex;
                        frame += row * m_TextureSheetAnimation.numTilesX;
                        break;
                }

                frame %= m_TextureSheetAnimationFrames;

                imageUV.x = (frame % m_TextureSheetAnimation.numTilesX) * m_TextureSheetAnimationFrameSize.x;
                imageUV.y = Mathf.FloorToInt(frame / (float)m_TextureSheetAnimation.numTilesX) * m_TextureSheetAnimationFrameSize.y;
                imageUV.z = imageUV.x + m_TextureSheetAnimationFrameSize.x;
                imageUV.w = imageUV.y + m_TextureSheetAnimationFrameSize.y;
            }

            temp.x = imageUV.x;
            temp.y = imageUV.y;
            m_Quad[0] = UIVertex.simpleVert;
            m_Quad[0].color = color;
            m_Quad[0].uv0 = temp;

            temp.x = imageUV.x;
            temp.y = imageUV.w;
            m_Quad[1] = UIVertex.simpleVert;
            m_Quad[1].color = color;
            m_Quad[1].uv0 = temp;

            temp.x = imageUV.z;
            temp.y = imageUV.w;
            m_Quad[2] = UIVertex.simpleVert;
            m_Quad[2].color = color;
            m_Quad[2].uv0 = temp;

            temp.x = imageUV.z;
            temp.y = imageUV.y;
            m_Quad[3] = UIVertex.simpleVert;
            m_Quad[3].color = color;
            m_Quad[3].uv0 = temp;

            if (rotation == 0)
            {
                corner1.x = position.x - size;
                corner1.y = position.y - size;
                corner2.x = position.x + size;
                corner2.y = position.y + size;

                temp.x = corner1.x;
                temp.y = corner1.y;
                m_Quad[0].position = temp;

                temp.x = corner1.x;
                temp.y = corner2.y;
                m_Quad[1].position = temp;

                temp.x = corner2.x;
                temp.y = corner2.y;
                m_Quad[2].position = temp;

                temp.x = corner2.x;
                temp.y = corner1.y;
                m_Quad[3].position = temp;
            }
            else
            {
                Vector2 right = new Vector2(Mathf.Cos(rotation), Mathf.Sin(rotation)) * size;
                Vector2 up = new Vector2(Mathf.Cos(rotation90), Mathf.Sin(rotation90)) * size;

                m_Quad[0].position = position - right - up;
                m_Quad[1].position = position - right + up;
                m_Quad[2].position = position + right + up;
                m_Quad[3].position = position + right - up;
            }

            vh.AddUIVertexQuad(m_Quad);
        }
        Initialize();
    }

    /// <summary>
    /// 计算颜色与粒子颜色混合后的结果颜色
    /// </summary>
    /// <param name="color1"></param>
    /// <param name="color2"></param>
    /// <returns></returns>
    Color Blend(Color color1, Color color2)
    {
        Color col = new Color();
        col.r = OverlayBlendMode(color1.r, color2.r);
        col.g = OverlayBlendMode(color1.g, color2.g);
        col.b = OverlayBlendMode(color1.b, color2.b);
        col = Color.Lerp(col, color1, Mathf.Clamp01(m_BlendRatio));
        return col;
    }

    float OverlayBlendMode(float basePixel, float blendPixel)
    {
        if (basePixel < 0.5)
        {
            return (2 * basePixel * blendPixel);
        }
        return (1 - 2 * (1 - basePixel) * (1 - blendPixel));
    }

    /// <summary>
    /// 播放粒子效果
    /// </summary>
    public void Play()
    {
        if (Initialize())
        {
            state = State.Play;
            if (IgnoreTimeScale && Time.timeScale < 0.01f) 
            {
                m_pSystem.Simulate(Time.unscaledDeltaTime);
            }
            else if (m_PlayMode == AutoPlayMode.Default)
            {
                m_pSystem.Simulate(0f, false, false, true);
                m_pSystem.time = 0;
                m_pSystem.Play();
                if (m_EmitCoroutine != null)
                    StopCoroutine(m_EmitCoroutine);
                m_EmitCoroutine = null;
            }
            else if(m_PlayMode == AutoPlayMode.Customize)
            {
                if (m_EmitCoroutine != null)
                    StopCoroutine(m_EmitCoroutine);
                m_EmitCoroutine = StartCoroutine(Emit());
            }
        }
    }

    /// <summary>
    /// 播放粒子效果后持续特效
    /// </summary>
    /// <param name="duration"></param>
    public void Play(float duration)
    {
        Play();
        StartCoroutine(DurationStop(duration));
    }

    IEnumerator DurationStop(float duration)
    {
        yield return Yielders.GetWaitForSeconds (duration);
        Stop();
    }

    IEnumerator Emit()
    {   
        while (state == State.Play)
        {
            if(state == State.Stop) //如果状态停止则停止发射
                yield break;

            m_pSystem.Emit(m_Count);

            if (Looping)
            {
                yield return Yielders.GetWaitForSeconds(m_Intervals);
            }
            else
            {
                //不是循环播放的话在播放一次后 自动停止 
                yield return Yielders.GetWaitForSeconds (m_pSystem.main.duration);
                state = State.Stop;
                SetAllDirty();
            }
        }
    }

    public void Stop(bool Clear = false)
    {
        state = State.Stop;
        if (m_pSystem == null)
            Initialize();
        if (Clear)
        {
            m_pSystem.Stop(false,ParticleSystemStopBehavior.StopEmittingAndClear);
        }
        else
        {
            m_pSystem.Stop(false, ParticleSystemStopBehavior.StopEmitting);
        }
        SetAllDirty();
    }

    /// <summary>
    /// 维护组件显示性 剔除不可见的组件
    /// </summary>
    protected void Update()
    {
        if (state == State.Stop)
            return;

        if(RectTransformUtility.RectangleContainsScreenPoint((canvas.transform as RectTransform), RectTransformExtend.GetWidgetWorldPoint(rectTransform))){
            SetMaterialDirty();
            SetVerticesDirty();
        }
        if (Time.timeScale < 0.01f && IgnoreTimeScale)
        {
            m_pSystem.Simulate(Time.unscaledDeltaTime, false, false);
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        Register();
        if (m_AutoPlay)
        {
            Play();
        }
        else
        {
            Stop();
        }
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        UnRegister();
        Stop(true);
    }
}
