/*
 * Runs a loading screen between scenes, driving LoadingModel's progress while resources for the
 * next level load. Start is a coroutine that branches on Utils.NextLevel. For Level2 it
 * disconnects Photon matching, enables landscape autorotation, loads menu resources and then
 * switches scenes. For Level4 it disables autorotation, pauses Photon's message queue, loads
 * battle resources and adds Level4 additively. It then waits until terrain is loaded and a
 * PlayerInit message has arrived, and finally destroys the loading view and this object.
 */
using UnityEngine;
using System.Collections;
using EZData;
using GameFramework;

public class TransitionalScene : MonoBehaviour 
{
	public NguiRootContext View;
	private LoadingModel loadingModel;
	public GameConfig config;
	/// <summary>
	/// Set only by the PlayerInit message. The Level4 wait loop exits once this and terrain loading
	/// are both true.
	/// </summary>
	bool isPlayerInit = false;

	void Awake()
	{
		loadingModel = new LoadingModel();
		
		View.SetContext(loadingModel);

		// Subscribed in Awake, so the listener is in place before Start begins loading Level4.
		Messenger<GameObject>.AddListener("PlayerInit", PlayerInit);
	}

	void OnDestroy()
	{
		Messenger<GameObject>.RemoveListener("PlayerInit", PlayerInit);

	}

	// Use this for initialization
	IEnumerator Start () 
	{
		loadingModel.SetLoading(config, "Loading");

		MonoSingleton<Dravinix.BGMController>.inst.FadeOut ();
		if (Utils.NextLevel == "Level2") 
        {
            MonoSingleton<PhotonMatchingManager>.inst.Disconnect();

			Screen.autorotateToLandscapeLeft = true;
			Screen.autorotateToLandscapeRight = true;

			MonoSingleton<Dravinix.BGMController>.inst.PlayMainMenuMusic();

			loadingModel.LoadingProgress = 0.2f;
			
			yield return StartCoroutine(MonoSingleton<ResourcePool>.inst.InitMenuPlayerPlaneResource());
			
			loadingModel.LoadingProgress = 0.4f;
			
			yield return StartCoroutine(MonoSingleton<ResourcePool>.inst.InitMenuMissileResource());
			
			loadingModel.LoadingProgress = 0.6f;
			
			yield return StartCoroutine(MonoSingleton<ResourcePool>.inst.InitOtherResourceInHangar());
			
			loadingModel.LoadingProgress = 0.8f;
			
			yield return Resources.UnloadUnusedAssets();
			
			// Progress stops at 0.8 here; the non-additive load then replaces this scene, loading
			// view included.
			Application.LoadLevel("Level2");
		} 

		else if (Utils.NextLevel == "Level4") 
		{		
			Screen.autorotateToLandscapeLeft = false;
			Screen.autorotateToLandscapeRight = false;
			// Photon message dispatch stays paused through the load and is resumed below only for
			// the two Photon game modes.
			PhotonNetwork.isMessageQueueRunning = false;
			
			//把不用的东西先卸载掉 
			yield return Resources.UnloadUnusedAssets();

			yield return StartCoroutine(MonoSingleton<ResourcePool>.inst.InitInGamePayerPlaneResource());
			
			loadingModel.LoadingProgress = 0.1f;
			
			yield return StartCoroutine(MonoSingleton<ResourcePool>.inst.InitInGameMissileResource());
			
			loadingModel.LoadingProgress = 0.2f;
			
			yield return StartCoroutine(MonoSingleton<ResourcePool>.inst.InitOtherResourceInBattlefield());
			
			loadingModel.LoadingProgress = 0.3f;
			
			yield return StartCoroutine(MonoSingleton<ResourcePool>.inst.InitAIPlaneResource());
			
			loadingModel.LoadingProgress = 0.4f;
			
			// The additive load keeps this scene and its loading view alive alongside Level4 until
			// the explicit Destroy calls at the end.
			AsyncOperation async = Application.LoadLevelAdditiveAsync ("Level4");
			
			yield return async;
	
			MonoSingleton<FadeControl>.inst.SetToBlack ();

			MonoSingleton<PoolManager>.inst.CreatePool(); 
			MyDebug.Debug.Log ("CreatePool");
			
			//cache ngui font
			MonoSingleton<FontManager>.inst.RequestFontTexture ();
			if(MonoSingleton<BeforeGameInfo>.inst.GameMode == GameModes.LABS_NAVAL_BATTLE)
			{
				MonoSingleton<FontManager>.inst.CacheFontForMission();
			}
			MyDebug.Debug.Log ("Cached Font");
			
			loadingModel.LoadingProgress = 0.5f;
			
			MyDebug.Debug.Log ("gameMode = " + MonoSingleton<BeforeGameInfo>.inst.GameMode);
			
			while ( ! MonoSingleton<TerrainManager>.inst.IsTerrainLoaded || !isPlayerInit) 
			{
				// Creeps progress up from 0.5 at 0.2 per second, capped at 0.8. For example, at 30
				// fps each frame adds about 0.0067, so the cap is reached after about 1.5 seconds.
				loadingModel.LoadingProgress = Mathf.Clamp( loadingModel.LoadingProgress + Time.deltaTime * 0.2f, 0f , 0.8f);
				yield return null;
			}
			
			if(MonoSingleton<BeforeGameInfo>.inst.GameMode == GameModes.PHOTON_VER_1V1 || MonoSingleton<BeforeGameInfo>.inst.GameMode == GameModes.PHOTON_VER_2V2)
			{
				PhotonNetwork.isMessageQueueRunning = true;
			}
			
			// The bar is filled only after the wait, so it never shows full before terrain and
			// player are ready.
			loadingModel.LoadingProgress = 1;
			
			MonoSingleton<Dravinix.BGMController>.inst.PlayInGameMusic ();
			
			MyDebug.Debug.LogWarning("TransitioncakScene Load Finish >>>> " + System.DateTime.Now.Millisecond); 

			// Flags Level4 as fully loaded before the loading view and this object are destroyed.
			MonoSingleton<Level4>.inst.LevelFullLoaded = true; 
			
			Destroy (View.gameObject);
			Destroy(this.gameObject);
		}
	}

	void PlayerInit(GameObject obj)
	{
		isPlayerInit = true;
	}

}
