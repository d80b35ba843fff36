using System.IO;
using GameFramework;
using UnityEngine;

namespace Host
{
    // The scenes in build order, each built with the objects that its code finds there: the start
    // class with its inspector fields, the UI roots, and what the code expects to be there already.
    public static class Scenes
    {
        static AssetBundle s_Assets;

        // Registers Level0-Level4. The scenes refer to the project's assets: the prefabs of Assets/Prefabs,
        // the page prefabs and the assets that they refer to in turn (the AV prefab's AVParams ...).
        public static void Register(string assets)
        {
            s_Assets = AssetBundle.LoadFromMemory(Install.Pack(Path.Combine(assets, "Prefabs"), Path.Combine(assets, "StreamingAssets")));
            EngineLoop.RegisterScene("Level0", Level0);
            EngineLoop.RegisterScene("Level1", Level1);
            EngineLoop.RegisterScene("Level2", Level2);
            EngineLoop.RegisterScene("Level3", Level3);
            EngineLoop.RegisterScene("Level4", Level4);
            // The terrains that an online battle loads beside Level4: blank, no art.
            foreach (string terrain in System.Enum.GetNames(typeof(Dravinix.TerrainName)))
                EngineLoop.RegisterScene(terrain, () => { });
        }

        static GameObject Prefab(string name) { return s_Assets.LoadAsset<GameObject>(name); }

        // The scene's canvas with the page roots that PageMgr looks up by name.
        static (Transform ui, Transform block, Camera cam) Canvas()
        {
            var canvas = new GameObject("Canvas", typeof(RectTransform), typeof(Canvas));
            var cam = new GameObject("UICamera", typeof(Camera)).GetComponent<Camera>();
            // It draws the UI layer (the coat page's share shot finds it by that mask).
            cam.cullingMask = 1 << LayerMask.NameToLayer("UI");
            var ui = new GameObject("UIParent", typeof(RectTransform));
            var block = new GameObject("BlockParent", typeof(RectTransform));
            ui.transform.SetParent(canvas.transform, false);
            block.transform.SetParent(canvas.transform, false);
            return (ui.transform, block.transform, cam);
        }

        static T Start<T>(string name, System.Action<T> fields) where T : MonoBehaviour
        {
            var go = new GameObject(name);
            go.SetActive(false);
            T start = go.AddComponent<T>();
            fields(start);
            go.SetActive(true);
            return start;
        }

        static void Level0()
        {
            Canvas();
            // Kept over the scene loads: the AppUpdateMgr that ServerMgr finds after Level0, and the music.
            var keep = new GameObject("AppUpdateMgr", typeof(DontDestroy));
            var appUpdateMgr = keep.AddComponent<AppUpdateMgr>();
            new GameObject("BGMController", typeof(AudioSource), typeof(DontDestroy), typeof(Dravinix.BGMController));
            Start<global::Level0>("Level0", l =>
            {
                l.AppUpdateMgr = appUpdateMgr;
                l.LoadingPagePrefab = Prefab("LoginPage");
            });
        }

        static void Level1()
        {
            Canvas();
            // The SDKs start (analytics among them) once Level0 has loaded the bundles with their settings.
            new GameObject("SDKInit", typeof(SDKInit));
            // The label that TextInterceptionMgr measures texts on (its font 0), which Level1 keeps over the scene loads.
            new GameObject("TextInterception", typeof(RectTransform), typeof(UnityEngine.UI.Text));
            Start<global::Level1>("Level1", l =>
            {
                l.LoadingPagePrefab = Prefab("LoginPage");
                l.PhotnPrefab = Prefab("PhotonPlugin").GetComponent<Photon.PhotonPlugin>();
                l.AVPrefab = Prefab("AV").GetComponent<AV>();
            });
        }

        static void Level2()
        {
            var (ui, block, cam) = Canvas();
            // The hangar: the plane stand with its shadow, and the camera that orbits it.
            Object.Instantiate(Prefab("Han")).name = "Han";
            Object.Instantiate(Prefab("CameraCloseUp")).name = "CameraCloseUp";
            // The lucky chest stage of the hangar, with its camera.
            Object.Instantiate(Prefab("LuckyChestManager"));
            Start<global::Level2>("Level2", l =>
            {
                l.UIParent = ui;
                l.BlockParent = block;
                l.uiCam = cam;
            });
        }

        static void Level3()
        {
            Canvas();
            Start<global::Level3>("Level3", l => l.LoadingPagePrefab = Prefab("LoginPage"));
        }

        static void Level4()
        {
            var (ui, block, cam) = Canvas();
            Start<global::Level4>("Level4", l =>
            {
                l.UIParent = ui;
                l.UICam = cam;
            });
            // The battle's cameras (the main one comes with the player's plane).
            Start<CameraManager>("CameraManager", m =>
            {
                Camera camera(string name) => new GameObject(name, typeof(Camera)) { transform = { parent = m.transform } }.GetComponent<Camera>();
                m.tempCamera = camera("TempCamera");
                m.HUDCamera = camera("HUDCamera");
                m.movieCamera = camera("MovieCamera");
                m.secCamera = camera("SecCamera");
                m.secCamera.gameObject.AddComponent<Dravinix.SecondCameraUtil>();
                m.watchCamera = camera("WatchCamera");
            });
            // The rig that the player's plane enters the battle on, with a clip of its length (no art).
            Start<Dravinix.EnterAnimMgr>("EnterAnimMgr", e =>
            {
                e.gameObject.AddComponent<Animation>();
                Transform child(string name) => new GameObject(name) { transform = { parent = e.transform } }.transform;
                e.actorTrans = child("Actor");
                e.unitTrans = child("Unit");
                e.cameraTrans = child("Camera");
                e.playerAnimClips = new[] { new AnimationClip { name = "PlayerEnter", length = 2f } };
            });
            // The drama text overlay that the naval battle's stages show, on the canvas.
            Start<VelviVo.DramaPage>("DramaPage", d => d.itemTrans = new GameObject("Item", typeof(RectTransform)) { transform = { parent = d.transform } }.transform)
                .transform.SetParent(ui.parent, false);
            // The screen's fade sprite, the battle that the scene runs and its explosions' pools.
            Start<FadeControl>("FadeControl", f => f.sprite = f.gameObject.AddComponent<UISprite>());
            new GameObject("BattleManager", typeof(Dravinix.BattleManager));
            new GameObject("ExplosionManager", typeof(Dravinix.ExplosionManager));
        }
    }
}
