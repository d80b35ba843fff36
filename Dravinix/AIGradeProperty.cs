/// <summary>
/// Stores per-grade stats for an AI unit: hit points, speed, missile and cannon figures, a grade
/// number and a missile flag. Each property is a plain get/set over its private field with no range
/// checks. Every number starts at 0 until it is assigned, and any value, including a negative one,
/// is stored as given.
/// </summary>
public class AIGradeProperty
{
    private float hp;

    private float speed;

    private float missileDamage;

    private float cannonDamage;

    private float rotateSpeed;

    private float cannonContinueTime;

    private float cannonDamageRange;

    private float missileLockDistance;

    private float missileTraceDegree;

    private float x2Attack;

    /// <summary>
    /// grade is the only integer value; the other stats are floats, so fractional values such as
    /// 0.5 are kept.
    /// </summary>
    private int grade;

    /// <summary>
    /// Unlike the other values, this flag is a public field with no property wrapper, so callers
    /// write it directly; it starts false.
    /// </summary>
    public bool hasMissile;

    public int Grade
    {
        get
        {
            return grade;
        }
        set
        {
            grade = value;
        }
    }

    public float HP
    {
        get
        {
            return hp;
        }
        set
        {
            hp = value;
        }
    }

    public float Speed
    {
        get
        {
            return speed;
        }
        set
        {
            speed = value;
        }
    }

    public float MissileDamage
    {
        get
        {
            return missileDamage;
        }
        set
        {
            missileDamage = value;
        }
    }

    public float CannonDamage
    {
        get
        {
            return cannonDamage;
        }
        set
        {
            cannonDamage = value;
        }
    }

    public float RotateSpeed
    {
        get
        {
            return rotateSpeed;
        }
        set
        {
            rotateSpeed = value;
        }
    }

    public float CannonContinueTime
    {
        get
        {
            return cannonContinueTime;
        }
        set
        {
            cannonContinueTime = value;
        }
    }

    public float CannonDamageRange
    {
        get
        {
            return cannonDamageRange;
        }
        set
        {
            cannonDamageRange = value;
        }
    }

    public float MissileLockDistance
    {
        get
        {
            return missileLockDistance;
        }
        set
        {
            missileLockDistance = value;
        }
    }

    public float MissileTraceDegree
    {
        get
        {
            return missileTraceDegree;
        }
        set
        {
            missileTraceDegree = value;
        }
    }

    public float X2Attack
    {
        get
        {
            return x2Attack;
        }
        set
        {
            x2Attack = value;
        }
    }
}
