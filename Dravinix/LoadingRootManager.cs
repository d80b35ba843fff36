/* LoadingRootManager.cs: Bind a screen of resolution for the scene loading
 */
using System.Linq;
using UnityEngine;

//*********************************/
//[+] For loading UI, and the loading UI would be released while loading finished.
//[!] Keep a instance from here(recoding data and register delegate) which does not grab any UI asset 
//[!] 为了层级分明，该文件不要引用ScreenManager,EventManager,StringManager
[ExecuteInEditMode]
public class LoadingRootManager : MonoSingleton<LoadingRootManager>
{
    #region Field
    /// <summary>
    /// First reference resolution, a 16:9 aspect of about 1.778; SetRootHeight picks whichever of
    /// the two pairs has the aspect nearest the screen's.
    /// </summary>
    public int width1 = 1920;
    public int heigh1 = 1080;

    /// <summary>
    /// Second reference resolution, a 4:3 aspect of about 1.333.
    /// </summary>
    public int width2 = 2048;
    public int heigh2 = 1536;

    /// <summary>
    /// Copied from the chosen reference pair by SetRootHeight and used by AdapteSize as the loading
    /// background's base size and as the cap on the root's manual height.
    /// </summary>
    [HideInInspector]
    public int heigh;
    [HideInInspector]
    public int width;

    public UIRoot root;

    public UIWidget loadingBG;
    #endregion

    #region 自适应相关API
    /// <summary>
    /// Awake and Start both run the adaptation, so the sizes are set early and set again once the
    /// scene has started.
    /// </summary>
    private void Awake()
    {
        SetRootHeight();
    }

    public void SetRootHeight()
    {
        if (root == null)
        {
            root = GetComponent<UIRoot>();
        }

        // Example: a 2560x1440 screen gives 1.778, which exactly matches the first pair, so
        // 1920x1080 is chosen; on an exact tie the strict less-than picks the second pair.
        float screenAspec = (float)Screen.width / Screen.height;
        float Aspec1 = (float)width1 / heigh1;
        float Aspec2 = (float)width2 / heigh2;
        //Choose the closest aspect ratio
        if (Mathf.Abs(Aspec1 - screenAspec) < Mathf.Abs(Aspec2 - screenAspec))
        {
            width = width1;
            heigh = heigh1;
        }
        else
        {
            width = width2;
            heigh = heigh2;
        }
        AdapteSize();

        // Other listeners get the resize notice only after the root and background have been
        // resized.
        if (UICamera.onScreenResize != null)
        {
            UICamera.onScreenResize();
        }
    }

    private void AdapteSize()
    {
        Vector2 originalSize = new Vector2(width, heigh);

        // The computed height is capped at the chosen reference height before it becomes the
        // root's manual height.
        int _height = UIRootManager.CalcManualHeight(Aspect);
        if (_height > heigh)
        {
            _height = heigh;
        }
        root.manualHeight = Mathf.RoundToInt(_height);

        // The active width is the root's active height times the live screen aspect, so it tracks
        // the current screen rather than the reference pair.
        Vector2 activeSize = new Vector2(ActiveWidth, ActiveHeight);
        float scale = CalcAdaptScale(activeSize, originalSize);
        int resultWidth = Mathf.CeilToInt(originalSize.x * scale);
        int resultHeight = Mathf.CeilToInt(originalSize.y * scale);
        //[!] UI Panel's size by screen active size
        if (loadingBG != null)
        {
            loadingBG.width = resultWidth;
            loadingBG.height = resultHeight;
        }
        else
        {
            // Without a background widget only the root height is adapted and the error is logged.
            MyDebug.Debug.LogError("loadingBG error");
        }
    }

    public int ActiveHeight
    {
        get
        {
            return root.activeHeight;
        }
    }

    public int ActiveWidth
    {
        get
        {
            return Mathf.RoundToInt(ActiveHeight * Aspect);
        }
    }

    public float Aspect
    {
        get
        {
            float result = (float)Screen.width / Screen.height;
            return result;
        }
    }
    #endregion

    

    private void Start()
    {
        SetRootHeight();
    }

    /// <summary>
    /// For positive sizes every branch returns the larger of the two ratios, so the item is scaled
    /// to cover the whole active area and may overflow on one axis; example: active 1920x1080 and
    /// item 2048x1536 give ra 0.9375 and rb about 0.703, so the scale is 0.9375 and AdapteSize
    /// ceils the result to 1920x1440.
    /// </summary>
    public static float CalcAdaptScale(Vector2 screenActiveSize, Vector2 itemOriginalSize)
    {
        float m_activeWidth = screenActiveSize.x;
        float m_activeHeight = screenActiveSize.y;

        float widthItem = itemOriginalSize.x;
        float heightItem = itemOriginalSize.y;

        float ra = m_activeWidth / widthItem;
        float rb = m_activeHeight / heightItem;

        float result = 1f;
        if (widthItem >= m_activeWidth && heightItem >= m_activeHeight)
        {
            result = Mathf.Max(ra, rb);
        }
        else if (widthItem < m_activeWidth && heightItem < m_activeHeight)
        {
            result = Mathf.Max(ra, rb);
        }
        else if (widthItem >= m_activeWidth && heightItem < m_activeHeight)
        {
            // The item is already wide enough, so scaling it up to the active height keeps its
            // width past the active width as well.
            result = rb;
        }
        else if (widthItem < m_activeWidth && heightItem >= m_activeHeight)
        {
            result = ra;
        }
        else
        {
            result = Mathf.Max(ra, rb);
        }
        return result;
    }

    public override void Release()
    {
    }
}
