/*
 * A mission marker that announces itself when created and removed, turns to face the active camera
 * each frame, and broadcasts "MissionPosTrigger" and then destroys itself when the player touches
 * it.
 */
using UnityEngine;

public class MissionPosTrigger : MonoBehaviour {

	public Transform triggerText;

	void Start()
	{
		triggerText.renderer.material.color = Color.red;
		
        Messenger<GameObject, PlayerType>.Broadcast("MissionPosTriggerInit", gameObject, PlayerType.Friend);
	}
	
	void OnDestroy()
	{
		Messenger<GameObject>.Broadcast("MissionPosTriggerDestroy", gameObject);
	}
	
	void Update()
	{
		transform.LookAt(MonoSingleton<CameraManager>.inst.CurrentCamera.transform);
	}	
	
	void OnTriggerEnter(Collider col)
	{
		// Comparing roots lets any child collider of the player object count as the player.
		if( col.transform.root == MonoSingleton<GameInfo>.inst.Player.transform )
		{
			Messenger.Broadcast("MissionPosTrigger");
			Destroy(gameObject);
		}
	}
}
