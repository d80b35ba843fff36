/*
 * Shows Chartboost interstitials at the default location behind a short input-blocking mask, and
 * asks the SDK to cache one whenever none is ready.
 */
using System.Collections;
public class ChartboostAd : MonoSingleton<ChartboostAd> {
	private string appId = "YOUR_CHARTBOOST_APP_ID";
	private string appSignature = "YOUR_CHARTBOOST_APP_SIGNATURE";

	private void Awake ()
	{
		UnityEngine.Object.DontDestroyOnLoad (this.gameObject);
	}

	public void Init ()
	{
		ChartboostSDK.Chartboost.CreateWithAppId (this.appId, this.appSignature);
	}

	public bool ShowAd ()
	{
		MyDebug.Debug.Log ("ChartboostSDK hasInterstitial : " + ChartboostSDK.Chartboost.hasInterstitial (ChartboostSDK.CBLocation.Default));
		if (ChartboostSDK.Chartboost.hasInterstitial (ChartboostSDK.CBLocation.Default)) {
			// The mask at depth 1000 blocks input during the one-second wait in Show_Coroutine,
			// which hides the mask before the ad appears.
			MonoSingleton<PageController>.inst.ShowPopPage ("MaskPage", UIDataUtils.Hash (new object[] {
				"depth",
				1000,
				"block",
				true
			}));
			base.StartCoroutine (this.Show_Coroutine ());
			return true;
		}
		// Returning false after requesting a cache lets the caller fall back, and a later call can
		// succeed once an interstitial is cached.
		ChartboostSDK.Chartboost.cacheInterstitial (ChartboostSDK.CBLocation.Default);
		return false;
	}

	private IEnumerator Show_Coroutine ()
	{
		yield return new UnityEngine.WaitForSeconds (1f);
		MonoSingleton<PageController>.inst.HidePage ("MaskPage", null);
		MyDebug.Debug.Log ("showInterstitial");
		ChartboostSDK.Chartboost.showInterstitial (ChartboostSDK.CBLocation.Default);
		yield break;
	}

	public override void Release ()
	{
	}
}
