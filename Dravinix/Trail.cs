/*
 * Draws a line trail behind a moving point: each LateUpdate records the point into a 30-slot ring
 * buffer, then samples that history at fractional frame offsets, one offset per vertex. The
 * player's trail also bends sideways relative to the camera during rolls and blends toward its
 * partner trail. Messenger speed events drive a smoothed alpha, and autopilot or a movie hides the
 * line. calSpeedPro rescales the offsets so the line spans roughly trailLen of recorded path.
 */
using Dravinix;
using Messegers;
public class Trail : UnityEngine.MonoBehaviour {
	public TrailType trailType;
	public TrailRender otherTRender;
	public UnityEngine.Transform PointTargets;
	public UnityEngine.Material lineMaterial;
	/// <summary>
	/// Size of the position ring buffer; getPos clamps every offset to framesCount - 1 so that a
	/// lookup never reaches past the oldest slot.
	/// </summary>
	private readonly int framesCount = 30;
	private readonly float trailLen = 67.08f;
	private int realFramesCount;
	private int nowFramesIndex;
	private float lineWidthStart = 0.25f;
	private float lineWidthEnd = 1f;
	public UnityEngine.LineRenderer lineRenderer;
	private UnityEngine.Vector3[] framePositions;
	/// <summary>
	/// Offsets in buffer frames behind the newest sample, one per player vertex (18 in all); the
	/// last entry, 10, is both the number of segments calSpeedPro measures and the divisor that
	/// turns an offset into a 0..1 fraction along the trail.
	/// </summary>
	private float[] playerFreshPoints = new float[] {
		0f,
		0.15f,
		0.45f,
		0.75f,
		1.05f,
		1.5f,
		2.1f,
		2.7f,
		3.3f,
		3.9f,
		4.5f,
		5.1f,
		5.7f,
		6.3f,
		6.9f,
		7.5f,
		8.1f,
		10f
	};
	/// <summary>
	/// Plays the same role for non-player trails, with 8 vertices; its last entry, also 10, sets
	/// the speedPro cap in calSpeedPro for both kinds of trail.
	/// </summary>
	private float[] rebotFreshPoints = new float[] {
		0f,
		0.75f,
		2.1f,
		3.9f,
		5.7f,
		7.5f,
		8.1f,
		10f
	};
	private float curAlphaScale = 1f;
	private float targetAlphaScale = 1f;
	private float alphaScaleVelocity;
	private float alphaScaleSmoothTime = 1f;
	public float curvePro = 0.35f;
	public float toCenterPro = 0.25f;
	public float minTargetAlphaScale;
	public float maxTargetAlphaScale = 1.5f;
	public float normalTargetAlphaScale = 1f;
	public float toMaxSmoothTime = 1f;
	public float toMinSmoothTime = 2f;
	private bool isAutoPilot;
	private TrailStatus aerobaticStauts = TrailStatus.AerobaticsEnd;
	private float aerobaticEndingTime;
	private float aerobaticEndingUsedTime;
	public bool isMe = true;
	private UnityEngine.Transform mainCamera;
	private float speedPro = 1f;
	private SpeedStatus curSpeedStatus;
	private UnityEngine.Vector3 r_other_pos = UnityEngine.Vector3.zero;
	private UnityEngine.Vector3 l_r_gap = UnityEngine.Vector3.zero;

	private void Awake ()
	{
		this.isAutoPilot = false;
		this.aerobaticStauts = TrailStatus.AerobaticsEnd;
		this.aerobaticEndingTime = 0f;
		this.aerobaticEndingUsedTime = 0f;
		this.framePositions = new UnityEngine.Vector3[this.framesCount];
		this.realFramesCount = 0;
		this.nowFramesIndex = 0;
	}

	private void Start ()
	{
		if (this.isMe) {
			this.mainCamera = MonoBehaviourSingleton<CameraManager>.inst.mainCamera.transform;
			this.AddListener ();
		}
		// The parent transform is always the tracked point and overrides any inspector value; its
		// name picks the side, so exactly "TL" gives TL and any other name gives TR.
		this.PointTargets = base.transform.parent;
		if (this.PointTargets.name.Equals ("TL")) {
			this.trailType = TrailType.TL;
		} else {
			this.trailType = TrailType.TR;
		}
		if (this.lineRenderer == null) {
			this.lineRenderer = base.gameObject.AddComponent<UnityEngine.LineRenderer> ();
		}
		this.lineRenderer.material = this.lineMaterial;
		this.lineRenderer.SetWidth (this.lineWidthStart, this.lineWidthEnd);
		if (this.isMe) {
			this.lineRenderer.SetVertexCount (this.playerFreshPoints.Length);
		} else {
			this.lineRenderer.SetVertexCount (this.rebotFreshPoints.Length);
		}
		this.lineRenderer.useWorldSpace = true;
		this.lineRenderer.SetColors (new UnityEngine.Color (200f * UIDataUtils.CX, 200f * UIDataUtils.CX, 200f * UIDataUtils.CX, 100f * UIDataUtils.CX), new UnityEngine.Color (188f * UIDataUtils.CX, 188f * UIDataUtils.CX, 188f * UIDataUtils.CX, 150f * UIDataUtils.CX));
		this.curSpeedStatus = SpeedStatus.Normal;
		this.alphaScaleVelocity = 0f;
	}

	private void freshPoints ()
	{
		// While the buffer fills, every frame stores a sample; nowFramesIndex sits on the next
		// slot and is clamped to 29, so after the 30th sample it points at the newest one.
		if (this.realFramesCount < this.framesCount) {
			this.framePositions [this.nowFramesIndex] = this.PointTargets.position;
			this.realFramesCount++;
			this.nowFramesIndex++;
			this.nowFramesIndex = ((this.nowFramesIndex >= this.framesCount) ? (this.framesCount - 1) : this.nowFramesIndex);
		} else if (this.realFramesCount == this.framesCount) {
			int num = this.nowFramesIndex;
			float num2 = UnityEngine.Vector3.Distance (this.framePositions [num], this.PointTargets.position);
			// Once the buffer is full, a new sample is written only after the point has moved at
			// least one unit from the newest stored sample, so a still or slow point keeps its
			// older history.
			if (num2 >= 1f) {
				if (this.nowFramesIndex >= this.framesCount - 1) {
					this.nowFramesIndex = 0;
				} else {
					this.nowFramesIndex++;
				}
				this.framePositions [this.nowFramesIndex] = this.PointTargets.position;
			}
		}
	}

	public UnityEngine.Vector3 getPos (int _index)
	{
		float num = 0f;
		if (this.isMe) {
			num = this.playerFreshPoints [_index] * this.speedPro;
		} else {
			num = this.rebotFreshPoints [_index] * this.speedPro;
		}
		// Example: with nowFramesIndex 5, an offset of 7.5 and speedPro 1, the position is 5 - 7.5
		// = -2.5, which wraps to 27.5, so the result lies halfway between slots 27 and 28.
		num = ((num > (float)(this.framesCount - 1)) ? ((float)(this.framesCount - 1)) : num);
		float num2 = (float)this.nowFramesIndex - num;
		if (num2 < -0.0001f) {
			num2 += (float)this.framesCount;
		}
		int num3 = (int)num2;
		int num4 = num3 + 1;
		num4 = ((num4 >= this.framesCount) ? 0 : num4);
		float t = num2 - (float)num3;
		return UnityEngine.Vector3.Lerp (this.framePositions [num3], this.framePositions [num4], t);
	}

	private UnityEngine.Vector3 getPosByIndex (int _index, float angle)
	{
		UnityEngine.Vector3 vector = this.getPos (_index);
		// lhs is the sample's offset from the newest sample; the later steps bend and blend this
		// offset before the newest sample is added back.
		UnityEngine.Vector3 lhs = vector - this.framePositions [this.nowFramesIndex];
		float num = 0f;
		if (this.isMe) {
			num = this.playerFreshPoints [_index] / this.playerFreshPoints [this.playerFreshPoints.Length - 1];
		} else {
			num = this.rebotFreshPoints [_index] / this.rebotFreshPoints [this.rebotFreshPoints.Length - 1];
		}
		num *= this.curvePro;
		num = ((num >= this.toCenterPro) ? this.toCenterPro : num);
		// Bending applies only to the player's trail while a roll runs or ends; its strength is 3
		// during the roll and comes from easeOutQuad(3, 0, elapsed fraction) while the roll ends.
		if (this.isMe && this.mainCamera != null && this.aerobaticStauts != TrailStatus.AerobaticsEnd) {
			float num2 = 3f;
			if (this.aerobaticStauts == TrailStatus.InAerobatics) {
				num2 = 3f;
			} else if (this.aerobaticStauts == TrailStatus.AerobaticsEnding) {
				// This timer advances on every call, and LateUpdate calls this method once per
				// vertex, so it gains deltaTime for each of the 18 vertices in a frame; reaching
				// aerobaticEndingTime switches the status to AerobaticsEnd.
				this.aerobaticEndingUsedTime += UnityEngine.Time.deltaTime;
				if (this.aerobaticEndingUsedTime >= this.aerobaticEndingTime) {
					this.aerobaticStauts = TrailStatus.AerobaticsEnd;
				}
				float num3 = this.aerobaticEndingUsedTime / this.aerobaticEndingTime;
				num3 = ((num3 <= 1f) ? num3 : 1f);
				num2 = EasingCurvesUtil.easeOutQuad (3f, 0f, num3);
			}
			// Past 90 degrees from the camera's right axis the sample shifts along -right, and
			// under 90 along +right, by sin(distance from 90) × trailLen × strength × fraction;
			// for example, 120 degrees with strength 3 and fraction 0.25 gives 0.5 × 67.08 × 0.75
			// ≈ 25.2.
			if (angle > 90f) {
				angle -= 90f;
				float f = UnityEngine.Mathf.Sin (angle * 3.14159274f / 180f) * this.trailLen * num2 * num;
				lhs -= this.mainCamera.right * f;
			} else if (angle < 90f) {
				angle = 90f - angle;
				float f2 = UnityEngine.Mathf.Sin (angle * 3.14159274f / 180f) * this.trailLen * num2 * num;
				lhs += this.mainCamera.right * f2;
			}
		}
		// Both sides move toward the partner's sample at the same index by the fraction num: TL
		// adds num × (other - own) and TR subtracts num × (own - other), which is the same vector.
		if (this.otherTRender != null) {
			this.r_other_pos = this.otherTRender.GetPos (_index);
			if (this.trailType == TrailType.TL) {
				this.l_r_gap = this.r_other_pos - vector;
				UnityEngine.Vector3 b = lhs + num * this.l_r_gap;
				vector = b + this.framePositions [this.nowFramesIndex];
			} else {
				this.l_r_gap = vector - this.r_other_pos;
				UnityEngine.Vector3 b2 = lhs - num * this.l_r_gap;
				vector = b2 + this.framePositions [this.nowFramesIndex];
			}
		}
		return vector;
	}

	private void LateUpdate ()
	{
		// Samples are recorded before any early return, so the history stays current while the
		// line is hidden.
		this.freshPoints ();
		if ((BattleManager.Exist () && BattleManager.Inst.IsInMovie) || this.isAutoPilot) {
			this.lineRenderer.enabled = false;
			return;
		}
		// The partner is looked up lazily by sibling name under the grandparent: TR for a TL
		// trail, and TL otherwise.
		if (this.otherTRender == null) {
			if (this.trailType == TrailType.TL) {
				this.otherTRender = this.PointTargets.parent.FindChild ("TR").GetComponentInChildren<TrailRender> ();
			} else {
				this.otherTRender = this.PointTargets.parent.FindChild ("TL").GetComponentInChildren<TrailRender> ();
			}
		}
		// When the line comes back from hidden, alpha restarts at zero so that SmoothDamp fades it
		// in.
		if (!this.lineRenderer.enabled) {
			this.lineRenderer.enabled = true;
			this.curAlphaScale = 0f;
			this.alphaScaleVelocity = 0f;
		}
		this.curAlphaScale = UnityEngine.Mathf.SmoothDamp (this.curAlphaScale, this.targetAlphaScale, ref this.alphaScaleVelocity, this.alphaScaleSmoothTime);
		// The flicker factor stays between 0.85 and 0.95 before the speed-driven alpha scale
		// multiplies it.
		float num = 0.9f + 0.05f * UnityEngine.Mathf.Sin (UnityEngine.Time.time * 1000f);
		num *= this.curAlphaScale;
		this.lineRenderer.SetColors (new UnityEngine.Color (200f * UIDataUtils.CX, 200f * UIDataUtils.CX, 200f * UIDataUtils.CX, 100f * UIDataUtils.CX * num), new UnityEngine.Color (188f * UIDataUtils.CX, 188f * UIDataUtils.CX, 188f * UIDataUtils.CX, 150f * UIDataUtils.CX * num));
		this.speedPro = this.calSpeedPro ();
		if (this.isMe) {
			float angle = 0f;
			UnityEngine.Vector3 vector = this.getPos (this.playerFreshPoints.Length - 1);
			UnityEngine.Vector3 lhs = vector - this.framePositions [this.nowFramesIndex];
			angle = UnityEngine.Vector3.Angle (this.mainCamera.right, lhs);
			for (int i = 0; i < this.playerFreshPoints.Length; i++) {
				this.lineRenderer.SetPosition (i, this.getPosByIndex (i, angle));
			}
		} else {
			for (int j = 0; j < this.rebotFreshPoints.Length; j++) {
				this.lineRenderer.SetPosition (j, this.getPos (j));
			}
		}
	}

	private float calSpeedPro ()
	{
		int num = 0;
		if (this.isMe) {
			num = (int)this.playerFreshPoints [this.playerFreshPoints.Length - 1];
		} else {
			num = (int)this.rebotFreshPoints [this.rebotFreshPoints.Length - 1];
		}
		float num2 = 0f;
		int i = 1;
		int num3 = this.nowFramesIndex;
		// Walks backward from the newest slot, wrapping past 0, and sums the lengths of the last
		// ten segments between consecutive samples.
		while (i <= num) {
			int num4 = this.nowFramesIndex - i;
			if (num4 < 0) {
				num4 += this.framesCount;
			}
			num2 += UnityEngine.Vector3.Distance (this.framePositions [num3], this.framePositions [num4]);
			num3 = num4;
			i++;
		}
		// Example: if the ten recent segments total 33.54, then 67.08 / 33.54 = 2, so every offset
		// doubles to reach further back; any ratio above 30 / 10 - 0.1 = 2.9 is capped.
		float num5 = this.trailLen / num2;
		float num6 = (float)this.framesCount / this.rebotFreshPoints [this.rebotFreshPoints.Length - 1] - 0.1f;
		num5 = ((num5 <= num6) ? num5 : num6);
		return num5;
	}

	private void OnDestroy ()
	{
		if (this.isMe) {
			this.RemoveListener ();
		}
	}

	private void OnEnable ()
	{
		if (this.lineRenderer) {
			this.lineRenderer.enabled = true;
		}
	}

	private void OnDisable ()
	{
		if (this.lineRenderer) {
			this.lineRenderer.enabled = false;
		}
		if (this.lineMaterial) {
			this.lineMaterial.SetFloat ("_Alpha", 0.5f);
		}
	}

	private void AddListener ()
	{
		Messenger.AddListener ("InAdjustSpeed", new Callback (this.InAdjustSpeed));
		Messenger.AddListener ("InUpSpeed", new Callback (this.InUpSpeed));
		Messenger.AddListener ("InDownSpeed", new Callback (this.InDownSpeed));
		Messenger<bool>.AddListener ("ShowAutopilot", new Callback<bool> (this.OnAutopilot));
		Messenger<AerobaticType>.AddListener ("StartAerobatic", new Callback<AerobaticType> (this.OnAerobatic));
		Messenger<AerobaticType, float>.AddListener ("EndingAerobatic", new Callback<AerobaticType, float> (this.EndingAerobatic));
	}

	private void RemoveListener ()
	{
		Messenger.RemoveListener ("InAdjustSpeed", new Callback (this.InAdjustSpeed));
		Messenger.RemoveListener ("InUpSpeed", new Callback (this.InUpSpeed));
		Messenger.RemoveListener ("InDownSpeed", new Callback (this.InDownSpeed));
		Messenger<bool>.RemoveListener ("ShowAutopilot", new Callback<bool> (this.OnAutopilot));
		Messenger<AerobaticType>.RemoveListener ("StartAerobatic", new Callback<AerobaticType> (this.OnAerobatic));
		Messenger<AerobaticType, float>.RemoveListener ("EndingAerobatic", new Callback<AerobaticType, float> (this.EndingAerobatic));
	}

	private void OnAerobatic (AerobaticType type)
	{
		// Only rolls start the bending, while EndingAerobatic starts the ending phase for any
		// aerobatic type and restarts its timer.
		if (type == AerobaticType.RollLeft || type == AerobaticType.RollRight) {
			this.aerobaticStauts = TrailStatus.InAerobatics;
		}
	}

	private void EndingAerobatic (AerobaticType type, float endingTime)
	{
		this.aerobaticStauts = TrailStatus.AerobaticsEnding;
		this.aerobaticEndingTime = endingTime;
		this.aerobaticEndingUsedTime = 0f;
	}

	private void InUpSpeed ()
	{
		this.ChangeSpeedStatus (SpeedStatus.SpeedUp);
	}

	private void InDownSpeed ()
	{
		this.ChangeSpeedStatus (SpeedStatus.SpeedDown);
	}

	private void InAdjustSpeed ()
	{
		this.ChangeSpeedStatus (SpeedStatus.Normal);
	}

	private void OnAutopilot (bool autopilot)
	{
		this.isAutoPilot = autopilot;
	}

	private void ChangeSpeedStatus (SpeedStatus newStatus)
	{
		// Repeating the current status does nothing; switching to Normal keeps whatever smooth
		// time the last speed-up or slow-down set, and every real change restarts SmoothDamp from
		// zero velocity.
		if (newStatus != this.curSpeedStatus) {
			if (newStatus == SpeedStatus.SpeedUp) {
				this.targetAlphaScale = this.maxTargetAlphaScale;
				this.alphaScaleSmoothTime = this.toMaxSmoothTime;
			} else if (newStatus == SpeedStatus.SpeedDown) {
				this.targetAlphaScale = this.minTargetAlphaScale;
				this.alphaScaleSmoothTime = this.toMinSmoothTime;
			} else if (newStatus == SpeedStatus.Normal) {
				this.targetAlphaScale = this.normalTargetAlphaScale;
			}
			this.alphaScaleVelocity = 0f;
			this.curSpeedStatus = newStatus;
		}
	}

	public enum TrailType
	{
		TL,
		TR
	}

	public enum TrailStatus
	{
		InAerobatics,
		AerobaticsEnding,
		AerobaticsEnd
	}

	private enum SpeedStatus
	{
		Normal,
		SpeedUp,
		SpeedDown
	}
}
