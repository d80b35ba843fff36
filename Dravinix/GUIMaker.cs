/*
 * Creates up to four optional prefabs (top, bottom, background, mask) as children of this object,
 * either from the inspector's Make context menu or once in Awake. Each one is created only when
 * its prefab is set and no instance is held yet, so running Make again only fills in missing
 * pieces.
 */
using UnityEngine;

public class GUIMaker : MonoBehaviour {
	
	public GameObject topPrefab;
	public GameObject bottomPrefab;
	public GameObject BKGPrefab;
	public GameObject MaskPrefab;
	[HideInInspector]
	public GameObject topGameObject;
	[HideInInspector]
	public GameObject bottomGameObject;
	[HideInInspector]
	public GameObject BKGGameObject;
	[HideInInspector]
	public GameObject MaskGameObject;	
	
	[ContextMenu("Make")]
	void Make(){
		
        if (topPrefab != null && topGameObject == null)
		{	
			topGameObject = (GameObject)Instantiate(topPrefab);
            // Setting parent keeps the world transform, so the scale is reset to one afterwards;
            // top and bottom keep their spawned position.
            topGameObject.transform.parent = this.transform;
            topGameObject.transform.localScale =  Vector3.one;
		}
		
		if (bottomPrefab != null && bottomGameObject == null){
			
			bottomGameObject = (GameObject)Instantiate(bottomPrefab);
			bottomGameObject.transform.parent = this.transform;
			bottomGameObject.transform.localScale = Vector3.one;
		}
		
		if(BKGPrefab != null && BKGGameObject == null){
			
			BKGGameObject = (GameObject)Instantiate(BKGPrefab);
			BKGGameObject.transform.parent = this.transform;
			// Unlike top and bottom, the background and mask are also centred on this object.
			BKGGameObject.transform.localPosition = Vector3.zero;
			BKGGameObject.transform.localScale = Vector3.one;
		}
		
		if(MaskPrefab != null && MaskGameObject == null){
			
			MaskGameObject = (GameObject)Instantiate(MaskPrefab);
			MaskGameObject.transform.parent = this.transform;
			MaskGameObject.transform.localPosition = Vector3.zero;
			MaskGameObject.transform.localScale = Vector3.one;
		}
	}
	
	/// <summary>
	/// Makes Awake run Make at most once per component.
	/// </summary>
	bool inited;
	public void Awake(){
		
		if(!inited)
		{
			inited = true;
			Make();
		}
	}
}
