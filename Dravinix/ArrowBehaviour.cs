/*
 * Drives a radar arrow that points from a source transform toward a target that is off screen.
 * setSrcAndTargetTF sets the arrow type, the two transforms, the colour and the icons, and it
 * re-enables the component. Each Update then rotates the arrow toward the target's viewport
 * position. For BasicArrow it also slides the arrow outward according to the target's depth, and
 * it scales the sprite by distance. If either transform or the current camera is missing, the
 * arrow hides and disables itself until it is configured again.
 */
using System;
using UnityEngine;
using Dravinix;

public class ArrowBehaviour : MonoBehaviour
{
	public Transform arrowEntity;
	public UISprite packedSprite;
	public UISprite rankIconSprite;
	public Transform srcTF;
	public Transform targetTF;
	public UISprite gantanSprite;
	public GameObject rankIcon;
	public GameObject shipIcon;
	private ArrowType arrowType;
	private Transform myTransform;
	private Vector3 localEulerAngles = Vector3.zero;
	private float lastRotateZAngle;
	/// <summary>
	/// Radar range stored squared (20000 units) so getDistance can compare squared magnitudes
	/// without a square root.
	/// </summary>
	private float radarShowDisatanceSqr = Mathf.Pow(20000f, 2f);
	private Vector3 localPosition = Vector3.zero;
	/// <summary>
	/// SmoothDamp velocity state; it must persist across frames or the easing in
	/// setArrowLocalPosition restarts every frame.
	/// </summary>
	private float arrowLocalYVelocity;
	public float distanceModule = 1f;
	public float minDistance;
	public float maxDistance = 1000f;
	/// <summary>
	/// Base sprite size captured once in Awake; setArrowsSize always scales from these, so repeated
	/// resizing does not compound.
	/// </summary>
	private float width;
	private float heigh;
	/// <summary>
	/// Last applied scale, kept so the sprite size is only rewritten when the computed value
	/// changes.
	/// </summary>
	private float scaleModule;
	private float sqrDistance;
	private void Awake()
	{
		// The size is read before Init reparents the arrow; packedSprite must already be assigned
		// in the inspector.
		this.myTransform = base.transform;
		this.width = (float)this.packedSprite.width;
		this.heigh = (float)this.packedSprite.height;
		this.Init();
	}
	private void Init()
	{
		// The arrow moves under the radar only if the radar exists at Awake time; otherwise it
		// keeps its current parent.
		if (Radar.Inst != null && Radar.Inst.RadarObj != null)
		{
			this.myTransform.parent = Radar.Inst.RadarObj;
		}
	}
	private void Start()
	{
		this.myTransform.localScale = new Vector3(1f, 1f, 1f);
	}
	private void Update()
	{
		if (TimeEx.IsPaused)
		{
			return;
		}
		// Unity's bool conversion treats destroyed transforms as false, so a target destroyed
		// mid-flight falls through to the hide-and-disable path.
		if (this.srcTF && this.targetTF && MonoBehaviourSingleton<CameraManager>.Exist() && MonoBehaviourSingleton<CameraManager>.inst.CurrentCamera)
		{
			this.setArrowParentRotate(this.srcTF, this.targetTF);
			if (this.arrowType == ArrowType.BasicArrow)
			{
				this.setArrowLocalPosition(this.srcTF, this.targetTF);
			}
			this.setArrowsSize(this.srcTF, this.targetTF);
			return;
		}
		this.Hide(true);
		// Once disabled, Update stops running until setSrcAndTargetTF sets enabled back to true.
		base.enabled = false;
	}
	public void setSrcAndTargetTF(ArrowType arrowType, Transform srcTF, Transform targetTF, string name)
	{
		this.arrowType = arrowType;
		this.srcTF = srcTF;
		this.targetTF = targetTF;
		this.Hide(false);
		base.enabled = true;
		// Both icons are cleared first so that a reused arrow does not keep icons from its
		// previous target.
		if (this.rankIcon != null)
		{
			this.rankIcon.SetActive(false);
		}
		if (this.shipIcon != null)
		{
			this.shipIcon.SetActive(false);
		}
		// Only BasicArrow gets coloured. An Enemy with a Warship is yellow and shows the ship
		// icon. Other enemies are red, with a red rank icon if they are a boss NPC plane. Friend
		// is green, and any other tag is red.
		if (arrowType == ArrowType.BasicArrow)
		{
			if (targetTF.gameObject.tag == "Enemy")
			{
				if (targetTF.GetComponent<Warship>() != null)
				{
					this.setArrowColor(Color.yellow);
					if (this.shipIcon != null)
					{
						this.shipIcon.SetActive(true);
					}
				}
				else
				{
					this.setArrowColor(Color.red);
					AIPlaneAction component = targetTF.GetComponent<AIPlaneAction>();
					if (component != null && PropertyCfg.IsBossNpcPlane(component.AiID) && this.rankIcon != null)
					{
						this.rankIcon.SetActive(true);
						this.rankIconSprite.color = Color.red;
					}
				}
			}
			else if (targetTF.gameObject.tag == "Friend")
			{
				this.setArrowColor(Color.green);
			}
			else
			{
				this.setArrowColor(Color.red);
			}
		}
	}
	private void setArrowParentRotate(Transform srcTF, Transform targetTF)
	{
		// A result of -1 means the target is inside the central viewport region.
		float num = this.getRotateZAngle2(srcTF, targetTF);
		// The arrow is hidden only when the target is on screen, within radar range and this is a
		// BasicArrow; otherwise it stays visible.
		if (num == -1f && this.getDistance(srcTF, targetTF) && this.arrowType == ArrowType.BasicArrow)
		{
			this.Hide(true);
			return;
		}
		this.Hide(false);
		num %= 360f;
		// This reduces to subtracting 10 degrees, since (2n/20 − 1)·10 = n − 10; for example, 270
		// becomes 260.
		num = (2f * num / 20f - 1f) * 10f;
		// LerpAngle eases along the shortest way round; at 60 fps, t ≈ 0.083, so the arrow closes
		// about 8% of the gap per frame.
		num = Mathf.LerpAngle(this.lastRotateZAngle, num, Time.deltaTime * 5f);
		this.localEulerAngles.z = num;
		base.transform.localEulerAngles = this.localEulerAngles;
		this.lastRotateZAngle = num;
	}
	private bool getDistance(Transform trans, Transform trans1)
	{
		return (trans.position - trans1.position).sqrMagnitude <= this.radarShowDisatanceSqr;
	}
	/// <summary>
	/// Returns -1 for an on-screen target; otherwise returns the direction from the screen centre
	/// in degrees plus 270. For example, a target to the right (y=0) gives atan2 = 0, which yields
	/// 270.
	/// </summary>
	private float getRotateZAngle2(Transform srcTF, Transform targetTF)
	{
		float num = 0f;
		if (srcTF && targetTF)
		{
			Vector3 viewportPoint = MonoBehaviourSingleton<CameraManager>.inst.CurrentCamera.WorldToViewportPoint(targetTF.position);
			Vector3 relativePoint = this.getRelativePoint(viewportPoint);
			if (this.IsInCameraViewport(relativePoint))
			{
				return -1f;
			}
			// For targets behind the camera, the horizontal offset is stretched so the arrow
			// swings more to the side. For example, x=0.4 is multiplied by clamp(2,1,3)=2 to give
			// 0.8, and x=1.5 is multiplied by 3/1.5=2 to give 3.0; |x| below 0.2 is left
			// unchanged.
			if (viewportPoint.z < 0f)
			{
				float num2 = Mathf.Abs(relativePoint.x);
				if (num2 >= 0.2f)
				{
					if (num2 > 0.2f && num2 < 1f)
					{
						num2 *= 5f;
						num2 = Mathf.Clamp(num2, 1f, 3f);
						relativePoint.x *= num2;
					}
					else if (num2 < 3f)
					{
						num2 = 3f / num2;
						num2 = Mathf.Clamp(num2, 1f, 3f);
						relativePoint.x = num2 * relativePoint.x;
					}
				}
			}
			// 57.29578 converts radians to degrees.
			num = Mathf.Atan2(relativePoint.y, relativePoint.x) * 57.29578f + 270f;
		}
		return num;
	}
	/// <summary>
	/// Offset from the viewport centre. Behind the camera, WorldToViewportPoint mirrors the
	/// projection, so the offset is negated to keep it pointing toward the target.
	/// </summary>
	private Vector3 getRelativePoint(Vector3 targetViewPoint)
	{
		Vector3 result = Vector3.zero;
		if (targetViewPoint.z < 0f)
		{
			result = new Vector3(0.5f - targetViewPoint.x, 0.5f - targetViewPoint.y, targetViewPoint.z);
		}
		else
		{
			result = new Vector3(targetViewPoint.x - 0.5f, targetViewPoint.y - 0.5f, targetViewPoint.z);
		}
		return result;
	}
	private bool IsInCameraViewport(Vector3 targetViewPoint)
	{
		// The target counts as in view only when it is in front of the camera and within 0.45 of
		// the centre on both axes, which is the inner 90% of the screen.
		return targetViewPoint.z >= 0f && (targetViewPoint.x >= -0.45 && targetViewPoint.x <= 0.45) && (targetViewPoint.y >= -0.45 && targetViewPoint.y <= 0.45);
	}
	private void setArrowLocalPosition(Transform srcTF, Transform targetTF)
	{
		if (srcTF && targetTF)
		{
			Vector3 viewportPoint = MonoBehaviourSingleton<CameraManager>.inst.CurrentCamera.WorldToViewportPoint(targetTF.position);
			Vector3 relativePoint = this.getRelativePoint(viewportPoint);
			if (this.IsInCameraViewport(relativePoint))
			{
				return;
			}
			float num = 0f;
			if (relativePoint.z > 0f)
			{
				// Radial offset by depth: in front, 303 when nearer than 500 and 253 otherwise;
				// behind, 354 when nearer than 500 and 422 at −500 or beyond. The value is scaled
				// by distanceModule and eased over about 0.38 s.
				num = ((relativePoint.z >= 500f) ? 253f : 303f);
			}
			else
			{
				num = ((relativePoint.z <= -500f) ? 422f : 354f);
			}
			float y = this.arrowEntity.localPosition.y;
			y = Mathf.SmoothDamp(y, num * this.distanceModule, ref this.arrowLocalYVelocity, 0.38f);
			// Only y is written, so the entity's local x and z stay at zero from the field
			// initializer.
			this.localPosition.y = y;
			this.arrowEntity.localPosition = this.localPosition;
		}
	}
	private void setArrowsSize(Transform srcTF, Transform targetTF)
	{
		this.sqrDistance = (srcTF.position - targetTF.position).sqrMagnitude;
		// 2.5e-7 × d² equals (d/2000)². Worked values: at d=1000 this is 0.25, so the scale 1.25
		// clamps to 1.2; at d=1500 the scale is 0.9375; from d=2000 on it is capped at 1, giving
		// 0.5, which clamps to 0.8.
		float num = this.sqrDistance * 2.5E-07f;
		if (num > 1f)
		{
			num = 1f;
		}
		if (this.scaleModule != 1.5f - num)
		{
			this.scaleModule = 1.5f - num;
			this.scaleModule = Mathf.Clamp(this.scaleModule, 0.8f, 1.2f);
			this.packedSprite.width = (int)(this.width * this.scaleModule);
			this.packedSprite.height = (int)(this.heigh * this.scaleModule);
		}
	}
	private void setArrowColor(Color color)
	{
		this.packedSprite.color = color;
	}
	public void Hide(bool hide)
	{
		// gantanSprite is optional and follows the main sprite's visibility.
		this.packedSprite.gameObject.SetActive(!hide);
		if (this.gantanSprite != null)
		{
			this.gantanSprite.gameObject.SetActive(!hide);
		}
	}
	public bool isHide()
	{
		// Returns the sprite's isVisible flag, so true here means visible.
		return this.packedSprite.isVisible;
	}
}
/// <summary>
/// Pairs a player object with its type; the id is the Unity instance id captured at construction,
/// so go must not be null.
/// </summary>
[Serializable]
public class OtherPlayer
{
	public GameObject player;
	public PlayerType playertype;
	public int id;
	public OtherPlayer(GameObject go, PlayerType type)
	{
		this.player = go;
		this.playertype = type;
		this.id = go.GetInstanceID();
	}
}
