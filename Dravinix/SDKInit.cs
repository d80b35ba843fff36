/*
 * Startup component that runs its setup once per process, guarded by a static flag shared by all
 * instances. It prepares the social layer, configures Play Games and tries a silent sign-in,
 * initializes analytics and Everyplay, and adds an EveryplayManager object when the scene has
 * none.
 */
using System;
using UnityEngine;
using Dravinix;

public class SDKInit : MonoBehaviour
{
    void Start()
    {
        if(_inited)
            return ;

        _inited = true;
        
        Debug.Log("SDKInit");
        
        var sdkParams = Loader.ScriptableConfigLoader<SDKParams>("SDKParams");
        
       //社区预初始化
       Singleton<SocialManager>.Inst.InitSocial();
       Singleton<SocialManager>.Inst.Authed();

       Prime31.PlayGameServices.enableDebugLog(false);
       Prime31.PlayGameServices.setToastSettings(Prime31.GPGToastPlacement.Top);
       Prime31.PlayGameServices.attemptSilentAuthentication();
       
       //GA预初始化
       GA.GameAnalysis.Init();
       
       Everyplay.Initialize();
       EveryplayManager eveyplayManager = UnityEngine.Object.FindObjectOfType<EveryplayManager>();
        if (eveyplayManager == null)
        {
            GameObject epObj = new GameObject("EveryplayManager", new Type[] { typeof(EveryplayManager) });
        }
    }


    private static bool _inited = false;
}
