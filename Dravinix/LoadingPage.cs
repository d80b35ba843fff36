/*
 * Shows a loading bar that Update advances each frame toward a cap at a set speed while a running
 * flag is on. SetLoadingProgress, SetSpeed and the WaitForFilled coroutine change the start, cap
 * and speed, and StopLoadProgress, SetDownloadProgress and StopLoadProgressWith clear the flag.
 * Progress, texts, logo and version sit in bindable property objects behind the public properties,
 * so setting a property is how a value reaches the UI. Start composes the version string once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using DG.Tweening;
using GameFramework;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Dravinix;
using UIBinding;
using XLua;

/// <summary>
/// 加载页面
/// </summary>
public class LoadingPage : AbstractPage
{
    /// <summary>
    /// Bindable stores behind the public properties below.
    /// </summary>
    private readonly FloatProperty _privateLoadingProgressProperty = new FloatProperty();

    private readonly Property<string> _privateLoadingTextProperty = new Property<string>();

    private readonly Property<string> _privateLoadingTipProperty = new Property<string>();

    private readonly Property<string> _privateLogoProperty = new Property<string>();

    private readonly Property<string> _privateVersionInfoProperty = new Property<string>();

    /// <summary>
    /// 进度文本
    /// </summary>
    private string _progressText;

    /// <summary>
    /// 进度上限
    /// </summary>
    private float _maxProgress = 1;

    /// <summary>
    /// 进度速度
    /// </summary>
    private float _progressSpeed = 0.2f;

    /// <summary>
    /// 进度条是否运行
    /// </summary>
    private bool _loadingRunning = true;

    public Transform CanvasTrans;

    public float LoadingProgress
    {
        get
        {
            return _privateLoadingProgressProperty.GetValue();
        }
        set
        {
            _privateLoadingProgressProperty.SetValue(value);
        }
    }

    public string LoadingText
    {
        get
        {
            return _privateLoadingTextProperty.GetValue();
        }
        set
        {
            _privateLoadingTextProperty.SetValue(value);
        }
    }

    public string LoadingTip
    {
        get
        {
            return _privateLoadingTipProperty.GetValue();
        }
        set
        {
            _privateLoadingTipProperty.SetValue(value);
        }
    }

    public string Logo
    {
        get
        {
            return _privateLogoProperty.GetValue();
        }
        set
        {
            _privateLogoProperty.SetValue(value);
        }
    }

    public string VersionInfo
    {
        get
        {
            return _privateVersionInfoProperty.GetValue();
        }
        set
        {
            _privateVersionInfoProperty.SetValue(value);
        }
    }

    /// <summary>
    /// 设置进度条
    /// </summary>
    /// <param name="start">起点</param>
    /// <param name="speed">速度</param>
    /// <param name="max">终点</param>
    /// <param name="text">进度文本</param>
    public void SetLoadingProgress(float start, float max, float speed, string text)
    {
        // A negative start keeps the current progress, so a caller can change only the cap, speed
        // and text.
        if (start >= 0)
        {
            LoadingProgress = start;
        }
        // Only here is the cap clamped to 0..1. The text argument is a language key and is
        // translated now.
        _maxProgress = Mathf.Clamp01(max);
        _progressSpeed = speed;
        _progressText = LanguageManager.GetValue(text);
        _loadingRunning = true;
    }

    /// <summary>
    /// 停止进度条
    /// </summary>
    public void StopLoadProgress()
    {
        _loadingRunning = false;
    }

    /// <summary>
    /// 恢复进度条
    /// </summary>
    protected void ResumeLoadProgress()
    {
        _loadingRunning = true;
    }

    /// <summary>
    /// 立刻设置加载条到指定进度的协程接口
    /// </summary>
    /// <param name="max">进度上限</param>
    /// <param name="time">耗时</param>
    /// <returns></returns>
    public IEnumerator WaitForFilled(float max = 1.0F, float time = 0.5F)
    {
        // Does nothing when the bar is already at or past max, or when time is not positive.
        // Otherwise speed becomes 1/time: time 0.5 gives 2 per second, which fills from 0 to max
        // within the wait.
        if (LoadingProgress < max && time > 0)
        {
            _loadingRunning = true;
            _maxProgress = max;
            _progressSpeed = 1 / time;
            yield return Yielders.GetWaitForSeconds(time);
        }
    }

    /// <summary>
    /// 设置指定进度上限后达到指定进度的时间
    /// </summary>
    /// <param name="max">达到量</param>
    /// <param name="leftTime">剩余时间</param>
    public void SetSpeed(float max, float leftTime)
    {
        _maxProgress = max;
        // Speed changes only while the bar is below max: progress 0.4, max 1 and leftTime 3 give
        // 0.2 per second. A bar above a lowered cap is clamped down to it by the next running
        // Update.
        if (LoadingProgress < max)
        {
            float dalta = max - LoadingProgress;
            _progressSpeed = dalta / leftTime;
        }
    }

    protected override void Awake()
    {
        PageMgr.UIParent = CanvasTrans;
        PageMgr.TextTipParent = null;
        base.Awake();
    }

    private void Start()
    {
        // The version text is GameConfig.Version, then (VersionCode) if the About resource loads,
        // then &Version(VersionCode) if a bundle manifest exists.
        StringBuilder sb = new StringBuilder();

        sb.Append(GameConfig.Version);

        About about = Resources.Load<About>("About");
        if (about != null)
        {
            sb.AppendFormat("({0})", about.VersionCode);
        }

        if (ABManager.AssetBundleManifest != null)
        {
            sb.AppendFormat("&{0}({1})", ABManager.AssetBundleManifest.Version, ABManager.AssetBundleManifest.VersionCode);
        }

        VersionInfo = sb.ToString();
    }

    /// <summary>
    /// 推进加载进度条并刷新进度文本和提示
    /// </summary>
    private void Update()
    {
        if (_loadingRunning)
        {
            // For example, 0.3 + 0.05 s × 0.2 = 0.31, which is then clamped to 0.._maxProgress.
            LoadingProgress += Time.deltaTime * _progressSpeed;
            LoadingProgress = Mathf.Clamp(LoadingProgress, 0F, _maxProgress);

            // The translated default is stored, so it is looked up again only after the text is
            // cleared.
            if (string.IsNullOrEmpty(_progressText))
            {
                _progressText = LanguageManager.GetValue(DefaultLoadingText);
            }
            LoadingText = _progressText;
        }

        // Runs even while the bar is stopped. A tip is picked only when none is set, so the chosen
        // tip stays fixed.
        if (string.IsNullOrEmpty(LoadingTip))
        {
            LoadingTip = LanguageManager.GetRandomLoadingTip();
        }
    }

    public void SetDownloadProgress(float progress, string text)
    {
        // _progressText is kept, so a resumed bar shows the earlier text again.
        _loadingRunning = false;
        LoadingProgress = progress;
        LoadingText = text;
    }

    public void StopLoadProgressWith(float progress, string loadingText)
    {
        // Also stores the text, untranslated, as _progressText, so a resumed bar keeps showing it.
        _loadingRunning = false;
        LoadingProgress = progress;
        LoadingText = _progressText = loadingText;
    }

    /// <summary>
    /// 界面Create回调预留
    /// </summary>
    public override void OnCreate()
    {
    }

    /// <summary>
    /// 界面Show回调预留
    /// </summary>
    public override void OnBringIn()
    {
    }

    private const string DefaultLoadingText = "Loading";
}
