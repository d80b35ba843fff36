/*
 * A Unity debug component, derived from CLI.CLIDebug, that hosts an xLua environment. InitLuaEnv
 * creates the LuaEnv and registers LoadLuaFile as a custom loader. LoadLuaFile resolves a script
 * name through Loader.LuaLoader first, then through two Resources paths. Update ticks the
 * environment about once per second of frame time, and OnDestroy disposes it. Two string
 * collections are emptied whenever a scene unloads.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using XLua;

public class CLILuaDebug : CLI.CLIDebug
{

    public bool CacheLocalVariable = true;

    /// <summary>
    /// Maps one string to another and is emptied by ClearCache, so entries last only until the next
    /// scene unload.
    /// </summary>
    readonly Dictionary<string, string> _cachedLocalVariables = new Dictionary<string, string>();

    private List<string> _privateAccessibles = new List<string>();

    public CLILuaDebug()
    {
        
    }

    public override void Start()
    {
        base.Start();
        // Runs ClearCache on every scene unload, so cached entries never outlive the scene that
        // was loaded when they were added.
        UnityEngine.SceneManagement.SceneManager.sceneUnloaded+= (arg0 =>
         {
             ClearCache();
         });
    }

    public void ClearCache()
    {
        _cachedLocalVariables.Clear();
        _privateAccessibles.Clear();
    }


    /// <summary>
    /// Stays null until InitLuaEnv runs, which is why Update and OnDestroy check it before use.
    /// </summary>
    private LuaEnv _luaenv = null;


    public TextAsset TextAsset;

    public static class XLuaConfig
    {
        /// <summary>
        /// xLua's ReflectionUse attribute marks these Unity types so Lua code can reach them
        /// through reflection.
        /// </summary>
        [XLua.ReflectionUse]
        public static List<Type> ReflectionUse = new List<Type>()
        {
            typeof(Application),typeof(Camera),typeof(SystemInfo),typeof(Rigidbody),typeof(Component),typeof(Transform),
            typeof(Screen),typeof(Input),typeof(Time),typeof(Vector2),typeof(Vector3),typeof(Mathf),typeof(Quaternion),typeof(Color)
            ,typeof(Color32),typeof(Collider),typeof(Collision),typeof(ColorUtility),typeof(Ray),typeof(Rect),typeof(Resolution)
            ,typeof(Resources),typeof(Debug),typeof(GL),typeof(Handheld),typeof(Graphics) ,typeof(Font),typeof(JsonUtility)
            ,typeof(Keyframe),typeof(Physics),typeof(PlayerPrefs),typeof(UnityEngine.Random) ,typeof(WWW) ,typeof(UnityEngine.Networking.UnityWebRequest)
            ,typeof(Light),typeof(LightShadows),typeof(SleepTimeout),typeof(Space),typeof(QualitySettings),typeof(RenderSettings)
            ,typeof(FogMode),typeof(LightmapData),typeof(LightmapSettings),typeof(Animation),typeof(AnimationCurve),
            typeof(RuntimeAnimatorController)

        };
    }

    void InitLuaEnv()
    {
        _luaenv = new LuaEnv();
        // Lua require calls now go through LoadLuaFile, which can find scripts outside xLua's
        // default search.
        _luaenv.AddLoader(LoadLuaFile);
    }

    /// <summary>
    /// Starts at zero, so the first Update ticks the environment at once instead of waiting a full
    /// interval.
    /// </summary>
    private float _timeLeft = 0f;
    private const float UpdateInterval = 1.0f;

    void Update()
    {
        // At 60 fps deltaTime is about 0.0167, so roughly 60 frames pass between ticks.
        _timeLeft -= Time.deltaTime;
        if (_timeLeft <= 0)
        {
            if(_luaenv!=null)
            _luaenv.Tick();
            // Resets to the full interval and drops any overshoot, so ticks drift slightly later
            // than exact one-second steps.
            _timeLeft = UpdateInterval;
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (_luaenv!=null)
            _luaenv.Dispose();
    }
    #region TestPart
    /// <summary>
    /// A Lua prelude that binds short local names to CS.* types, so a script prefixed with it can
    /// write Vector3 instead of CS.UnityEngine.Vector3.
    /// </summary>
    private const string BuildIn = @"
local NetworkReachability = CS.UnityEngine.NetworkReachability;
local Application = CS.UnityEngine.Application;
local SystemInfo = CS.UnityEngine.SystemInfo;
local Camera = CS.UnityEngine.Camera;
local ColorUtility = CS.UnityEngine.ColorUtility;
local Component = CS.UnityEngine.Component;
local Debug = CS.UnityEngine.Debug;
local GameObject = CS.UnityEngine.GameObject;
local RenderSettings = CS.UnityEngine.RenderSettings;
local QualitySettings = CS.UnityEngine.QualitySettings;
local MeshFilter = CS.UnityEngine.MeshFilter;
local Screen = CS.UnityEngine.Screen;
local SleepTimeout = CS.UnityEngine.SleepTimeout;
local Input = CS.UnityEngine.Input;
local LayerMask = CS.UnityEngine.LayerMask;
local Light = CS.UnityEngine.Light;
local Vector3 = CS.UnityEngine.Vector3;
local Quaternion = CS.UnityEngine.Quaternion;
local Matrix4x4 = CS.UnityEngine.Matrix4x4;
local Bounds = CS.UnityEngine.Bounds;
local Mathf = CS.UnityEngine.Mathf;
local AnimationCurve = CS.UnityEngine.AnimationCurve;
local Mesh = CS.UnityEngine.Mesh;
local PlayerPrefs = CS.UnityEngine.PlayerPrefs;
local Random = CS.UnityEngine.Random;
local GraphicsSettings = CS.UnityEngine.Rendering.GraphicsSettings;
local Resources = CS.UnityEngine.Resources;
local Shader = CS.UnityEngine.Shader;
local Material = CS.UnityEngine.Material;
local Time = CS.UnityEngine.Time;
local Object = CS.UnityEngine.Object;
local Scene = CS.UnityEngine.SceneManagement.Scene;
local SceneManager = CS.UnityEngine.SceneManagement.SceneManager;
local SceneUtility = CS.UnityEngine.SceneManagement.SceneUtility;
local Transform = CS.UnityEngine.Transform;
local RectTransform = CS.UnityEngine.RectTransform;
local Physics = CS.UnityEngine.Physics;
local Rigidbody = CS.UnityEngine.Rigidbody;
local Collider = CS.UnityEngine.Collider;
local BoxCollider = CS.UnityEngine.BoxCollider;
local SphereCollider = CS.UnityEngine.SphereCollider;
local MeshCollider = CS.UnityEngine.MeshCollider;
local RaycastHit = CS.UnityEngine.RaycastHit;
local Font = CS.UnityEngine.Font;
local RectTransformUtility = CS.UnityEngine.RectTransformUtility;
local JsonUtility = CS.UnityEngine.JsonUtility;
local Space = CS.UnityEngine.Space;
local RuntimePlatform = CS.UnityEngine.RuntimePlatform;
local SystemLanguage = CS.UnityEngine.SystemLanguage;
local LogType = CS.UnityEngine.LogType;
local Color = CS.UnityEngine.Color;
local Color32 = CS.UnityEngine.Color32;
local Resolution = CS.UnityEngine.Resolution;
local QualityLevel = CS.UnityEngine.QualityLevel;
local KeyCode = CS.UnityEngine.KeyCode;
local RangeInt = CS.UnityEngine.RangeInt;
local Ray = CS.UnityEngine.Ray;
local Rect = CS.UnityEngine.Rect;
local Vector2 = CS.UnityEngine.Vector2;
local Vector4 = CS.UnityEngine.Vector4;
local Logger = CS.UnityEngine.Logger;

local Android = CS.Android;
local AndroidPrefs = CS.AndroidPrefs;
local Identifys = CS.Identifys;
            ";

    #endregion

    [TextAreaAttribute(20, 40)]
    public string LuaScript;


    static string TrimStatement(string statement)
    {
        return statement.Trim();
    }

	/// <summary>
	/// Needs the trailing space, so "localx" does not match; leading whitespace makes it false
	/// unless the text went through TrimStatement first.
	/// </summary>
	static bool IsLocalStatement(string str)
    {
        return str.StartsWith("local ");
    }

	/// <summary>
	/// The ref string parameter matches xLua's custom loader signature. Returning null tells xLua
	/// this loader did not find the file. Sources are tried in order: Loader.LuaLoader,
	/// Resources/&lt;fileName&gt;, then Resources/xlua/&lt;fileName&gt;.
	/// </summary>
	static byte[] LoadLuaFile(ref string fileName)
    {
        byte[] toLoad = null;
        try
        {
            TextAsset textAssetLua = Loader.LuaLoader(fileName);
            if (textAssetLua != null)
            {
                toLoad = textAssetLua.bytes;
            }
        }
        catch (Exception e)
        {
            // Only the stack trace is logged, and the search continues with the Resources
            // fallbacks instead of failing.
            Debug.LogWarning(e.StackTrace);
        }
        if (toLoad == null)
        {
            Debug.LogWarning("从 Loader 中载入 lua 脚本失败,尝试从 Resources 目录载入!");
            var textAsset = Resources.Load<TextAsset>(fileName);
            if (textAsset != null)
            {
                toLoad = textAsset.bytes;
            }
        }
        if (toLoad == null)
        {
            Debug.LogWarning("从 Resources 中载入 lua 脚本失败,尝试从 Resources/xlua 目录载入!");
            // Same name with an "xlua/" prefix; for example, "main" becomes Resources path
            // "xlua/main".
            var textAsset = Resources.Load<TextAsset>("xlua/" + fileName);
            if (textAsset != null)
            {
                toLoad = textAsset.bytes;
            }
        }

        if (toLoad == null)
        {
            // The error is logged, but null is still returned, so xLua can move on to its other
            // loaders.
            Debug.LogErrorFormat("{0}文件不存在!", fileName);
        }
        return toLoad;
    }

}
