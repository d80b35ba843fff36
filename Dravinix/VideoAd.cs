/// <summary>
/// Wraps AdColony rewarded video for one zone: Awake subscribes to the SDK's static events and
/// Release unsubscribes, while Init configures the SDK with the user id, version and channel.
/// PlayAd shows a video only when VideoAvailable allows it, and each finished video pushes
/// NextAdcolonyTime 86400 server-time units ahead.
/// </summary>
public class VideoAd : MonoSingleton<VideoAd> {
	private string appId = "YOUR_ADCOLONY_APP_ID";
	private string zoonId = "YOUR_ADCOLONY_ZONE_ID";
	public int NextAdcolonyTime;
	/// <summary>
	/// The setter is public but the getter is private, so other code can switch ads on or off but
	/// can read the state only through VideoAvailable.
	/// </summary>
	public bool AdColonyVisible {
		private get;
		set;
	}

	public System.Action OnAdAvailabilityChange;

	private void Awake ()
	{
		AdColony.OnAdAvailabilityChange += new AdColony.AdAvailabilityChangeDelegate(this.AdAvailabilityChange);
		AdColony.OnV4VCResult += new AdColony.V4VCResultDelegate(this.OnV4VCResult);
		AdColony.OnVideoFinishedWithInfo += new AdColony.VideoFinishedWithInfoDelegate(this.OnVideoFinishedWithInfo);
	}

	protected string UserId {
		get { return Identifys.UserId; }
	}

	public void Init ()
	{
		AdColony.SetCustomID (Identifys.UserId);
		AdColony.Configure (string.Format ("version:{0},channel:{1}", MonoSingleton<GameConfigManager>.inst.Config.CurrentConfig.displayVersion, MonoBehaviourSingleton<ChannelManager>.inst.GetChannelName ()), this.appId, new string[] {
			this.zoonId
		});
	}

	public virtual void PlayAd ()
	{
		if (this.VideoAvailable) {
			AdColony.ShowV4VC (false, this.zoonId);
		}
	}

	/// <summary>
	/// AdColony fetches the zone's videos by itself once configured, so there is nothing to ask for.
	/// </summary>
	public virtual void RequestAd ()
	{
	}

	public virtual bool IsAdAvailable ()
	{
		return this.VideoAvailable;
	}

	public bool VideoAvailable {
		get {
			// All four checks must pass: no tutorial is running, visibility is switched on, server
			// time is past NextAdcolonyTime, and the SDK reports a video for the zone.
			return !TutorialMgr.Inst.IsWork && this.AdColonyVisible && MonoBehaviourSingleton<TimeManager>.inst.ServerTime > (long)this.NextAdcolonyTime && AdColony.IsV4VCAvailable (this.zoonId);
		}
	}

	private void AdAvailabilityChange (bool available, string zoneId)
	{
		// The available flag is ignored, so listeners get no argument and must read VideoAvailable
		// themselves.
		if (zoneId == this.zoonId && this.OnAdAvailabilityChange != null) {
			this.OnAdAvailabilityChange ();
		}
	}

	private void OnV4VCResult (bool success, string name, int amount)
	{
		MyDebug.Debug.Log ("OnV4VCResult : " + success + " " + name + " " + amount);
	}

	private void OnVideoFinishedWithInfo (AdColonyAd ad)
	{
		MyDebug.Debug.Log ("OnVideoFinishedWithInfo : " + ad.toString ());
		// Example: a server time of 1000 gives NextAdcolonyTime 87400, so VideoAvailable stays
		// false until the server time exceeds that value.
		this.NextAdcolonyTime = (int)MonoBehaviourSingleton<TimeManager>.inst.ServerTime + 86400;
	}

	public override void Release ()
	{
		AdColony.OnAdAvailabilityChange -= new AdColony.AdAvailabilityChangeDelegate(this.AdAvailabilityChange);
		AdColony.OnV4VCResult -= new AdColony.V4VCResultDelegate(this.OnV4VCResult);
		AdColony.OnVideoFinishedWithInfo -= new AdColony.VideoFinishedWithInfoDelegate(this.OnVideoFinishedWithInfo);
	}
}
