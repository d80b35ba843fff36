/*
 * ScriptableObject asset, created from the AVParams menu entry, that holds LeanCloud server
 * endpoints, region, connect timeout, client id prefix and a battle logout flag.
 */
using UnityEngine;
using LeanCloud;

[CreateAssetMenu(fileName = "AVParams.asset", menuName = "AVParams", order = 1100)]
public class AVParams: ScriptableObject
{
	public string EngineServer;
    public string RTMRouter;
    public string ApiServer;
    public string PushServer;
    public string StatsServer;
    public string RealtimeServer;
	public AVClient.Configuration.AVRegion Region = AVClient.Configuration.AVRegion.Public_East_China;
    public float ConnectTimeout = 10f;
	public string ClientIdPrefix = "EF3V5";
    public bool LogoutWhenBattle = true;
}
