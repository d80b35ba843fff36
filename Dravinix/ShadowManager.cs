/*
 * Keeps a flat shadow under the current plane. UpdateShadow maps the plane name to a shadow
 * texture name, stores the plane's transform, and runs the same Update that Unity calls every
 * frame. Update reloads the texture, scale and offset only when the shadow name changes or no
 * texture is set. Every frame, it copies the plane's rotation and position onto shadowTrans and
 * pins its local Y to 0.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShadowManager : MonoBehaviour {
	public Transform shadowTrans;

	public UITexture shadowTexture;

	private Dictionary<string, Texture2D> shadowTextures = new Dictionary<string, Texture2D>();

	private string planeShadowName;

	/// <summary>
	/// Offsets are keyed by the shadow texture name that GetPlaneShadowTexture returns, not by
	/// plane name; any unlisted name gets defaultPosition.
	/// </summary>
	private Dictionary<string, Vector3> planeShadowPosition = new Dictionary<string, Vector3>
	{
		{
			"A10",
			new Vector3(0f, -2.8f, -1.5f)
		},
		{
			"F4",
			new Vector3(0f, -2.5f, -1.5f)
		},
		{
			"MIRAGE",
			new Vector3(0f, -2.6f, -1.5f)
		},
		{
			"F35",
			new Vector3(0f, -1.8f, -1.5f)
		},
		{
			"SU27",
			new Vector3(0f, -1.4f, -1.5f)
		},
		{
			"F14",
			new Vector3(0f, -1.6f, -1.5f)
		},
		{
			"SU37",
			new Vector3(0f, -1.4f, -1.5f)
		},
		{
			"SU47",
			new Vector3(0f, -1.7f, -1.5f)
		},
		{
			"T50",
			new Vector3(0f, -1.6f, -1.5f)
		},
		{
			"X29",
			new Vector3(0f, -2.3f, -1.5f)
		},
		{
			"Q5",
			new Vector3(0f, -1.5f, -1.5f)
		},
		{
			"J8",
			new Vector3(0f, -1.8f, -1.5f)
		},
		{
			"J15",
			new Vector3(0f, -1.3f, -1.5f)
		},
		{
			"IAI",
			new Vector3(0f, -2.5f, -1.5f)
		},
		{
			"BUCCANEER",
			new Vector3(0f, -2.5f, -1.5f)
		},
		{
			"J10C",
			new Vector3(0f, -2.5f, -1.5f)
		},
		{
			"TU22M",
			new Vector3(0f, -1.6f, -1.5f)
		},
		{
			"F14-2",
			new Vector3(0f, -1.6f, -1.5f)
		},
		{
			"J15-2",
			new Vector3(0f, -1.3f, -1.5f)
		},
		{
			"J20S",
			new Vector3(0f, -2f, 0f)
		},
		{
			"J20",
			new Vector3(0f, -2f, -4.2f)
		},
		{
			"FA18",
			new Vector3(0f, -1.4f, -1.5f)
		}
	};

	private Vector3 defaultPosition = new Vector3(0f, -2f, -1.5f);

	private string mainTextureName;

	private Transform currentPlaneTransform;

	public void UpdateShadow(string planeName, Transform currentPlaneTransform) {
		planeShadowName = DataMgrSingleton<PlayerPlanePrefabDataMgr>.Inst.GetPlaneShadowTexture(planeName);
		this.currentPlaneTransform = currentPlaneTransform;
		Update();
	}

	private Texture2D LoadTexture(string path) {
		// Textures are cached per path. A failed load is logged and returns null but is not
		// cached, so each later call tries again.
		if (!shadowTextures.ContainsKey(path)) {
			var texture2D = Resources.Load<Texture2D>(path);
			if (texture2D != null)
			{
				shadowTextures.Add(path, texture2D);
			}
			else
			{
				MyDebug.Debug.LogError("Error path:" + path);
			}
			return texture2D;
		}
		return shadowTextures[path];
	}

	private void Update() {
		if (currentPlaneTransform != null) {
			// A null main texture also forces a reload, so a texture that failed to load is
			// requested again on every frame.
			if (shadowTexture.mainTexture == null || mainTextureName != planeShadowName) {
				mainTextureName = planeShadowName;
				var texture2D = LoadTexture("Texture/Shadow/" + planeShadowName);
				shadowTexture.mainTexture = texture2D;
				// Shadow scale copies the plane's local scale only at a texture switch; later
				// scale changes are not followed.
				shadowTexture.transform.localScale = currentPlaneTransform.localScale;
				if (planeShadowPosition.ContainsKey(planeShadowName)) {
					shadowTexture.transform.localPosition = planeShadowPosition[planeShadowName];
				} else {
					shadowTexture.transform.localPosition = defaultPosition;
				}
			}
			shadowTrans.rotation = currentPlaneTransform.rotation;
			shadowTrans.position = currentPlaneTransform.position;
			// Setting world position first and then zeroing local Y keeps the shadow on the
			// parent's ground plane while it follows the plane's X and Z.
			shadowTrans.localPosition = new Vector3(shadowTrans.localPosition.x, 0f, shadowTrans.localPosition.z);
		}
	}
}
