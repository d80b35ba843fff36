/*
 * Routes asset requests to GameFramework.ABManager.LoadAsset, with each method fixing the asset
 * bundle and type for one kind of resource. Sprite and texture paths may carry their own bundle as
 * "bundle:asset". The component loaders load a prefab and return a component on that asset, not on
 * a scene instance. Most path-taking methods pass the name through ProcessPath first, so a change
 * there alters all their lookups together.
 */
using UnityEngine;
using UnityObjectPool;

//这个模块是由于场景模块化拆分后而作为的资源加载转发模块。
//加载资源时只需要关心Loader模块、ABManiger模块即可。
//场景内注册给Loader的委托函数不能直接调用AB模块。

public static class Loader
{
    #region UIResources

    /// <summary>
    /// Returns null for a null or empty path without calling ABManager.
    /// </summary>
    public static Sprite SpriteLoader(string path)
    {
        if (string.IsNullOrEmpty(path))
        {
            return null;
        }

        int index = path.IndexOf(':');
        string bundleName;
        // A colon splits bundle from asset only when text lies on both sides: "icons:gun" loads
        // gun from icons, while "gun", ":gun" and "icons:" go whole to ui/sprites, and "a:b:c"
        // loads b:c from a.
        if (index > 0 && index < path.Length - 1)
        {
            bundleName = path.Substring(0, index);
            path = path.Substring(index + 1);
        }
        else
        {
            bundleName = "ui/sprites";
        }

        return GameFramework.ABManager.LoadAsset<Sprite>(bundleName, ProcessPath(path));
    }

    public static Sprite ShadowSpriteLoader(string path)
    {
        return GameFramework.ABManager.LoadAsset<Sprite>("shadow/sprites", ProcessPath(path));
    }

    public static Texture TextureLoader(string path)
    {
        if (string.IsNullOrEmpty(path))
        {
            return null;
        }

        // Uses the same bundle:asset rule as SpriteLoader, with ui/textures as the default bundle.
        int index = path.IndexOf(':');
        string bundleName;
        if (index > 0 && index < path.Length - 1)
        {
            bundleName = path.Substring(0, index);
            path = path.Substring(index + 1);
        }
        else
        {
            bundleName = "ui/textures";
        }
        return GameFramework.ABManager.LoadAsset<Texture>(bundleName, ProcessPath(path));
    }

    /// <summary>
    /// Ignores its path and returns null.
    /// </summary>
    public static Texture2D ShadowTextureLoader(string path)
    {
        // 本次修改阴影功能后, 不再使用ShadowTexture, 改为Sprite
        return null;
    }

    public static Texture2D PlaneDisplayTextureLoader(string path)
    {
        return GameFramework.ABManager.LoadAsset<Texture2D>("plane/display/texture", ProcessPath(path));
    }

    public static GameObject UIPrefabLoader(string path)
    {
        // Both team info names resolve to the single Team_TeamInfo prefab.
        if (path == "Team_MyTeamInfo" || path == "Team_OtherTeamInfo")
            path = "Team_TeamInfo";
        return GameFramework.ABManager.LoadAsset<GameObject>("ui/prefabs", ProcessPath(path));
    }

    /// <summary>
    /// The generic, Type-taking and untyped overloads all read from encrypted/scriptableconfig; the
    /// Type form serves callers that know the type only at run time.
    /// </summary>
    public static T ScriptableConfigLoader<T>(string path) where T : ScriptableObject
    {
        return GameFramework.ABManager.LoadAsset<T>("encrypted/scriptableconfig", ProcessPath(path));
    }

    public static Object ScriptableConfigLoader(string path, System.Type type)
    {
        return GameFramework.ABManager.LoadAsset("encrypted/scriptableconfig", ProcessPath(path), type);
    }

    public static TextAsset AudioConfigLoader()
    {
        // The asset name is fixed, so ProcessPath is not applied.
        return GameFramework.ABManager.LoadAsset<TextAsset>("audio", "AudioConfig");
    }

    public static AudioClip AudioClipLoader(string path)
    {
        // Audio clips share the audio bundle with AudioConfig.
        return GameFramework.ABManager.LoadAsset<AudioClip>("audio", ProcessPath(path));
    }

    public static ScriptableObject ScriptableConfigLoader(string path)
    {
        return GameFramework.ABManager.LoadAsset<ScriptableObject>("encrypted/scriptableconfig", ProcessPath(path));
    }

    public static Vector2 TextureSizeLoader(string path)
    {
        // Loads the TextureOriginalSizeData config on each call, then looks the path up in it.
        return ScriptableConfigLoader<TextureOriginalSizeData>("TextureOriginalSizeData").GetSize(ProcessPath(path));
    }

    public static Material PlaneMaterialLoader(string path, bool highQualityTexture = true)
    {
        // Chooses between the full and the (1024) material bundles; the asset name is the same in
        // either.
        return GameFramework.ABManager.LoadAsset<Material>(highQualityTexture ? "plane/material" : "plane/material(1024)", ProcessPath(path));
    }

    public static Material GlassMaterialLoader(string path, bool inHangar)
    {
        // Hangar and in-scene glass come from separate bundles under the same asset name.
        return GameFramework.ABManager.LoadAsset<Material>(inHangar ? "glass/hangar" : "glass/scene", ProcessPath(path));
    }

    #endregion

    public static TextAsset ConfigLoader(string path)
    {
        // Text configs and Lua scripts come as TextAssets from separate encrypted bundles.
        return GameFramework.ABManager.LoadAsset<TextAsset>("encrypted/configfile", ProcessPath(path));
    }

    public static TextAsset LuaLoader(string path)
    {
        return GameFramework.ABManager.LoadAsset<TextAsset>("encrypted/script", ProcessPath(path));
    }

    public static GameObject PlayerPlanePrefabLoader(string path)
    {
        return GameFramework.ABManager.LoadAsset<GameObject>("plane/playerprefab", ProcessPath(path));
    }

    /// <summary>
    /// Takes the bundle name from the caller instead of fixing it.
    /// </summary>
    public static GameObject PrefabLoader(string assetBundleName, string path)
    {
        return GameFramework.ABManager.LoadAsset<GameObject>(assetBundleName, ProcessPath(path));
    }

    public static GameObject MissilePrefabLoader(string path)
    {
        return GameFramework.ABManager.LoadAsset<GameObject>("missile/prefab", ProcessPath(path));
    }

    public static GameObject PodPrefabLoader(string path)
    {
        return GameFramework.ABManager.LoadAsset<GameObject>("pod/prefab", ProcessPath(path));
    }

    public static GameObject GameEctPrefabLoader(string path)
    {
        return GameFramework.ABManager.LoadAsset<GameObject>("gameetc", ProcessPath(path));
    }

    public static TrailRender TrailLoader()
    {
        // Returns the TrailRender component of the loaded Trail prefab asset, not of a scene
        // instance.
        return GameFramework.ABManager.LoadAsset<GameObject>("gameetc", "Trail").GetComponent<TrailRender>();
    }

    public static GameObject OtherPlanePrefabLoader(string path)
    {
        // Reads the same bundle as PlayerPlanePrefabLoader.
        return GameFramework.ABManager.LoadAsset<GameObject>("plane/playerprefab", ProcessPath(path));
    }

    public static GameObject EtcUnitPrefabLoader(string path)
    {
        return GameFramework.ABManager.LoadAsset<GameObject>("etcunit/prefab", ProcessPath(path));
    }

    public static GameFramework.AppUpdateSettings AppUpdateSettingsLoader(string path)
    {
        // App update and account settings are ScriptableObjects in the same encrypted config
        // bundle as ScriptableConfigLoader.
        return GameFramework.ABManager.LoadAsset<GameFramework.AppUpdateSettings>("encrypted/scriptableconfig", ProcessPath(path));
    }

    public static GameFramework.UserAccountSettings UserAccountSettingsLoader(string path)
    {
        return GameFramework.ABManager.LoadAsset<GameFramework.UserAccountSettings>("encrypted/scriptableconfig", ProcessPath(path));
    }

    #region 飞机相关loader

    public static GameObject PlaneLod1Loader(string path)
    {
        return GameFramework.ABManager.LoadAsset<GameObject>("plane/model/lod2", ProcessPath(path));
    }

    public static GameObject PlaneLod2Loader(string path)
    {
        return GameFramework.ABManager.LoadAsset<GameObject>("plane/model/lod3", ProcessPath(path));
    }

    /// <summary>
    /// Level4 builds its BulletMove pool from this component.
    /// </summary>
    public static BulletMove BulletLoader()
    {
        return MonoBehaviourLoader<BulletMove>("gameetc", "InstantBullet");
    }

    #endregion

    #region 目标相关LOADER

    /// <summary>
    /// Target frames and radar arrows come from ui/prefabs as components of the prefab assets.
    /// </summary>
    public static TargetRect TargetRectLoader()
    {
        return MonoBehaviourLoader<TargetRect>("ui/prefabs", "TargetRect");
    }

    public static FlagTargetRect FlagTargetRectLoader()
    {
        return MonoBehaviourLoader<FlagTargetRect>("ui/prefabs", "FlagTargetRect");
    }

    public static ShipTargetRect ShipTargetRectLoader(){
        return MonoBehaviourLoader<ShipTargetRect>("ui/prefabs", "ShipTargetRect");
    }

    #endregion

    #region 在雷达上显示的东西

    public static MissileArrow MissileArrowRadarLoader()
    {
        return MonoBehaviourLoader<MissileArrow>("ui/prefabs", "MissileArrow");
    }

    public static UnitArrow ArrowRadarLoader()
    {
        return MonoBehaviourLoader<UnitArrow>("ui/prefabs", "UnitArrow");
    }

    public static FlagArrow FlagArrowRadarLoader()
    {
        return MonoBehaviourLoader<FlagArrow>("ui/prefabs", "FlagArrow");
    }

    public static ShipArrow ShipArrowRadarLoader() {
        return MonoBehaviourLoader<ShipArrow>("ui/prefabs", "ShipArrow");
    }

    #endregion

    #region 烟等GAMEETC资源

    /// <summary>
    /// The effect components used by Level4's pools (missile trace, smoke, decoy, chunk, fake
    /// bullet) load from the gameetc bundle.
    /// </summary>
    public static MissileTrace MissileTraceLoader()
    {
        return MonoBehaviourLoader<MissileTrace>("gameetc", "MissileTrace");
    }

    public static PlaneSmokeControl PlaneSmokeLoader()
    {
        return MonoBehaviourLoader<PlaneSmokeControl>("gameetc", "PlaneSmoke");
    }

    public static DecoyOne DecoyOneLoader()
    {
        return MonoBehaviourLoader<DecoyOne>("gameetc", "DecoyOne");
    }

    public static Dravinix.ColorSmoke ColorSmokeLoader()
    {
        return MonoBehaviourLoader<Dravinix.ColorSmoke>("gameetc", "ColorSmoke");
    }

    public static MissileChunk MissileChunkLoader()
    {
        return MonoBehaviourLoader<MissileChunk>("gameetc", "MissileChunk");
    }

    public static FakeBullet FakeBulletLoader()
    {
        return MonoBehaviourLoader<FakeBullet>("gameetc", "FakeBullet");
    }

    #endregion

    #region 字体

    public static Font FontLoader(string name)
    {
        // Takes the font name as given, without ProcessPath.
        return GameFramework.ABManager.LoadAsset<Font>("ui/font", name);
    }

    #endregion

    static string ProcessPath(string path)
    {
        // Returns its argument unchanged, so asset names reach ABManager exactly as callers pass
        // them.
        return path;
    }



    public static T MonoBehaviourLoader<T>(string assetbundleName, string assetName) where T : MonoBehaviour
    {
        // GetComponent on the loaded prefab returns null when the prefab lacks a T component.
        return GameFramework.ABManager.LoadAsset<GameObject>(assetbundleName, assetName).GetComponent<T>();
    }

    public static Component MonoBehaviourLoader(string assetbundleName, string assetName, System.Type type)
    {
        // A non-generic form for a component type known only at run time.
        return GameFramework.ABManager.LoadAsset<GameObject>(assetbundleName, assetName).GetComponent(type);
    }

    public static GameObject ExplosionLoader(string name)
    {
        // Explosion names also skip ProcessPath.
        return GameFramework.ABManager.LoadAsset<GameObject>("explosion", name);
    }
}
