/*
 * Drives one control surface of a plane model from flight input or speed messages. In the editor,
 * Recognition classifies the part by its object name into a RudderType with left/up flags and
 * records the root object's name; Awake relies on these serialized values at runtime. Only when a
 * BattleManager exists, Awake looks up per-plane limits by that name, mirrors them for side and
 * direction in SetUp, and optionally subscribes to speed messages. Update then damps spoilers
 * toward a brake angle or back to zero, and damps other surfaces toward angles proportional to the
 * swapped input axes.
 */
using UnityEngine;
using Dravinix;
using GameFramework;

public class RudderAnimation : MonoBehaviour {

    public bool IsLeft = true;
    public bool IsUp = true;
    [ShowInInspector("", AttributeColor.Yellow, false)]
    private Vector3 _angleSpoiler;
    [ShowInInspector("", AttributeColor.Gray, true)]
    private float _maxRotateAngleTail = 25;
    [ShowInInspector("", AttributeColor.Gray, true)]
    private float _maxRotateAngleWing = 90;
    /// <summary>
    /// These defaults remain when SetUp finds no config entry for the plane.
    /// </summary>
    [ShowInInspector("", AttributeColor.Gray, true)]
    private Vector3 _speedDownAngle = new Vector3(60, 0, 0);

    [ShowInInspector("", AttributeColor.Yellow, false)]
    private float _angleTail;
    [ShowInInspector("", AttributeColor.Yellow, false)]
    private float _angleWing;
    private bool _speedDown = false;
    private Vector3 _velocitySpeedDown;
    private float _velocityTrail = 0;
    private float _velocityWing = 0;

    public RudderType RudderType;

    [ShowInInspector("", AttributeColor.Yellow, false)]
    private bool _speedEffect;

	public string PlaneName;

	private void Reset ()
	{
		// Reset reruns classification when the component is first added or reset.
		OnValidate ();
	}

	private void OnValidate ()
	{
		Recognition ();
		// Logs an error when more than one instance sits on the object, since each would write the
		// same localEulerAngles.
		RudderAnimation[] rs = gameObject.GetComponents<RudderAnimation> ();
		if (rs.Length > 1) {
			Debug.LogError ("MultipleComponent : " + PlaneName + " " + gameObject.name);
		}
	}
    private void Recognition()
    {
        // The flags are cleared first so that a renamed object does not keep values from its
        // earlier type.
        IsLeft = false;
        IsUp = false;
        string newName = gameObject.name;

        if (RegexPools.SpoilerRegex.IsMatch(newName))
        {
            RudderType = RudderType.Spoiler;
            // A trailing S means up and X means down, and names with neither default to up.
            // Left/right likewise defaults to left.
            if (newName.EndsWith("S"))
            {
                IsUp = true;
            }
            else if (newName.EndsWith("X"))
            {
                IsUp = false;
            }
            else
            {
                IsUp = true;
            }

            if (RegexPools.SpoilerLRegex.IsMatch(newName))
            {
                IsLeft = true;
            }
            else if (RegexPools.SpoilerRRegex.IsMatch(newName))
            {
                IsLeft = false;
            }
            else
            {
                IsLeft = true;
            }
        }
        else if (RegexPools.WingQRegex.IsMatch(newName))
        {
            RudderType = RudderType.FrontHorizontalTrail;
            // For wing-type parts, only a trailing L marks the left side; any other ending counts
            // as right.
            if (newName.EndsWith("L"))
            {
                IsLeft = true;
            }
            else
            {
                IsLeft = false;
            }
        }
        else if (RegexPools.WingMRegex.IsMatch(newName))
        {
            RudderType = RudderType.Wing;
            if (newName.EndsWith("L"))
            {
                IsLeft = true;
            }
            else
            {
                IsLeft = false;
            }
        }
        else if (RegexPools.TailHRegex.IsMatch(newName))
        {
            RudderType = RudderType.HorizontalTrail;
            if (newName.EndsWith("L"))
            {
                IsLeft = true;
            }
            else
            {
                IsLeft = false;
            }
        }
        else if (RegexPools.TailVRegex.IsMatch(newName))
        {
            RudderType = RudderType.VerticalTrail;
        }
        else
        {
            RudderType = RudderType.None;
        }
        // The root object's name is the key into RudderAngleData in Awake, so renaming the root
        // changes which entry is found.
        PlaneName = transform.root.gameObject.name;
		if(RudderType == RudderType.None){
            Debug.LogError("RudderType is None " + PlaneName + " " + gameObject.name);
		}
    }

    private bool _inBattlefield = false;
	private void Awake ()
	{
        if (MonoSingleton<BattleManager>.Exist())
        {
            _inBattlefield = true;
        }
        if (!_inBattlefield)
        {
            return;
        }

        // The config is loaded per component; a missing plane entry only logs an error and the
        // field defaults stay.
        RudderAngleData rudderAngleData = Loader.ScriptableConfigLoader<RudderAngleData>("RudderAngleData");
		_speedEffect = rudderAngleData.EnableSpeedDownEffect;
		if (rudderAngleData.RudderAngles.ContainsKey (PlaneName)) {
			SetUp (rudderAngleData.RudderAngles [PlaneName]);
		} else {
			Debug.LogError ("PlaneRudderAngleDataMgr not contain : " + PlaneName);
		}

		// Subscription depends on the config flag at Awake, and OnDestroy checks the same
		// _speedEffect value before unsubscribing.
		if (_speedEffect) {
            Messenger.AddListener("InUpSpeed", new Messegers.Callback(SpeedUpingAction));
            Messenger.AddListener("InDownSpeed", new Messegers.Callback(SpeedDowningAction));
            Messenger.AddListener("InAdjustSpeed", new Messegers.Callback(AdjustSpeed));
		}
	}
    private void OnDestroy()
    {
        if (!_inBattlefield)
        {
            return;
        }

        if (_speedEffect)
        {
            Messenger.RemoveListener("InUpSpeed", new Messegers.Callback(SpeedUpingAction));
            Messenger.RemoveListener("InDownSpeed", new Messegers.Callback(SpeedDowningAction));
            Messenger.RemoveListener("InAdjustSpeed", new Messegers.Callback(AdjustSpeed));
        }
    }
    private void SpeedUpingAction()
    {
        _speedDown = false;
    }
    private void SpeedDowningAction()
    {
        _speedDown = true;
    }
    private void AdjustSpeed()
    {
        _speedDown = false;
    }

    private void SetUp(RudderAngle rudderAngle)
    {
        if (rudderAngle == null)
        {
            return;
        }
        if (RudderType == RudderType.Spoiler)
        {
            if (rudderAngle.Spoiler.ContainsKey("Angle"))
            {
                // Applies the base spoiler angle, then mirrors it: the right side negates y and
                // the lower side negates x, e.g. (60, 10, 0) on a right lower spoiler becomes
                // (-60, -10, 0).
                _speedDownAngle = rudderAngle.Spoiler["Angle"];
                if (!IsLeft)
                {
                    _speedDownAngle.y *= -1;
                }
                if (!IsUp)
                {
                    _speedDownAngle.x *= -1;
                }
            }
            // A direction-specific entry replaces the base angle for spoilers of that direction.
            if (rudderAngle.Spoiler.ContainsKey("Angle_Up") && IsUp)
            {
                _speedDownAngle = rudderAngle.Spoiler["Angle_Up"];
                if (!IsLeft)
                {
                    _speedDownAngle.y *= -1;
                }
                if (!IsUp)
                {
                    _speedDownAngle.x *= -1;
                }
            }
            if (rudderAngle.Spoiler.ContainsKey("Angle_Down") && !IsUp)
            {
                _speedDownAngle = rudderAngle.Spoiler["Angle_Down"];
                if (!IsLeft)
                {
                    _speedDownAngle.y *= -1;
                }
                if (!IsUp)
                {
                    _speedDownAngle.x *= -1;
                }
            }
        }
        else if (RudderType == RudderType.VerticalTrail)
        {
            // Vertical tails only use the tail limit; the wing limit keeps its default.
            _maxRotateAngleTail = rudderAngle.VerticalTrail;
        }
        else if (RudderType == RudderType.Wing)
        {
            _maxRotateAngleWing = rudderAngle.Wing["Wing"];
            _maxRotateAngleTail = rudderAngle.Wing["Tail"];
        }
        else if (RudderType == RudderType.HorizontalTrail)
        {
            _maxRotateAngleWing = rudderAngle.HorizontalTrail["Wing"];
            _maxRotateAngleTail = rudderAngle.HorizontalTrail["Tail"];
        }
        else if (RudderType == RudderType.FrontHorizontalTrail)
        {
            _maxRotateAngleWing = rudderAngle.FrontHorizontalTrail["Wing"];
            _maxRotateAngleTail = rudderAngle.FrontHorizontalTrail["Tail"];
        }
        if (RudderType == RudderType.FrontHorizontalTrail)
        {
            // Front horizontal surfaces deflect the tail term opposite to the rear ones.
            _maxRotateAngleTail *= -1;
        }
        if (RudderType == RudderType.HorizontalTrail
            || RudderType == RudderType.Wing
            || RudderType == RudderType.FrontHorizontalTrail)
        {
            // The left side negates the wing term, so the two sides move opposite to each other
            // for the same input.
            if (IsLeft)
            {
                _maxRotateAngleWing *= -1;
            }
        }

    }
    private IInputSystem inputSys;

	private Vector2 currentAcceleration;

    // Update is called once per frame
    void Update()
    {
        // The BattleManager check is repeated every frame rather than reading _inBattlefield.
        if (!MonoSingleton<BattleManager>.Exist())
            return;

        if (RudderType == RudderType.Spoiler)
        {
            // Spoilers open faster (0.12 s) than they close (0.2 s) and ignore flight input
            // entirely.
            _angleSpoiler = _speedDown ? Vector3.SmoothDamp(_angleSpoiler, _speedDownAngle, ref _velocitySpeedDown, 0.12f)
                                            : Vector3.SmoothDamp(_angleSpoiler, Vector3.zero, ref _velocitySpeedDown, 0.2f);
            transform.localEulerAngles = _angleSpoiler;
            return;
        }
		if (EnterAnimMgr.IsAnimPlaying) {
            currentAcceleration = Vector2.zero;
        }
        else if (inputSys != null)
        {
            Vector2 inputVector2 = inputSys.GetInput();
            // The axes are swapped: x here is the input's y, and y is the input's x.
            currentAcceleration = new Vector2(inputVector2.y, inputVector2.x);
        }
        else
        {
            // The input source is found lazily from a parent FlyController. On the frame it is
            // found, currentAcceleration keeps its previous value.
            FlyController flyController = GetComponentInParent<FlyController>();
            if (flyController != null)
            {
                inputSys = flyController.inputSystem;
            }
        }

        switch (RudderType)
        {
            case RudderType.VerticalTrail:
                // Yaw is proportional to the input; e.g. a limit of 25 and an x of 0.4 give a
                // target of -10 degrees.
                _angleTail = Mathf.SmoothDampAngle(_angleTail, -_maxRotateAngleTail * currentAcceleration.x, ref _velocityTrail, 0.5f);
                transform.localEulerAngles = new Vector3(0f, _angleTail, 0f);
                break;
            case RudderType.HorizontalTrail:
            case RudderType.Wing:
            case RudderType.FrontHorizontalTrail:
                _angleWing = Mathf.SmoothDampAngle(_angleWing, _maxRotateAngleWing * currentAcceleration.x, ref _velocityWing, 0.5f);
                _angleTail = Mathf.SmoothDampAngle(_angleTail, -_maxRotateAngleTail * currentAcceleration.y, ref _velocityTrail, 0.25f);
                // Wing and tail terms are summed into one pitch; e.g. a left wing with limit 90
                // (negated to -90), x 0.5 and a tail limit of 25 with y 1 gives -45 plus -25 = -70
                // degrees.
                transform.localEulerAngles = new Vector3(_angleTail + _angleWing, 0f, 0f);
                break;
        }
    }
    private void OnDisable()
    {
        // Clears the damping state and the pose, so a re-enabled part starts neutral without
        // leftover velocity.
        _speedDown = false;
        _angleWing = 0;
        _angleTail = 0;
        _angleSpoiler = Vector3.zero;
        _velocitySpeedDown = Vector3.zero;
        _velocityTrail = 0;
        _velocityWing = 0;
        currentAcceleration = Vector2.zero;
        transform.localEulerAngles = Vector3.zero;
    }
}
