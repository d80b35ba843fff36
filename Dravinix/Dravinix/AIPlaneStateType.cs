/*
 * Lists every state the AI plane state machine can report, numbered without gaps or aliases from 0
 * to 50. IAIPlaneState.StateType returns one of these values, and the IAIStateArgCfgData tables
 * are keyed by them.
 */
namespace Dravinix
{
    public enum AIPlaneStateType
    {
        /// <summary>
        /// An uninitialized field of this type holds 0, so it reads as NoTargetFreeFly.
        /// </summary>
        NoTargetFreeFly = 0,
        FarFreeFly = 1,
        FarTrace = 2,
        MidFreeFly = 3,
        MidDownSpeedMissileFire = 4,
        MidRegSpeedMissileFire = 5,
        MidUpSpeedMissileFire = 6,
        MidAdjustDir = 7,
        MidMoveAway = 8,
        MidMoveAwayGround = 9,
        NearFreeFly = 10,
        NearFaceRush = 11,
        NearSidelingRush = 12,
        NearDownSpeedAttack = 13,
        NearDownSpeedAttackGround = 14,
        NearDownSpeedRotate = 15,
        NearRegSpeedRotate = 16,
        NearUpSpeedRotate = 17,
        NearMoveAway = 18,
        NearMoveAwayGround = 19,
        UpSpeedThruPreL = 20,
        FitBeCannonHitL2R = 21,
        UpSpeedThruPreR = 22,
        FitBeCannonHitR2L = 23,
        Flag_Capturing = 24,
        Flag_Holding = 25,
        Flag_Protect = 26,
        Flag_Recapture = 27,
        NearSpiralL = 28,
        NearSpiralR = 29,
        NearBacksideAdjustDis = 30,
        MoveAwayMeleeCenter = 31,
        FallBack = 32,
        Init = 33,
        Sample = 34,
        GlobalFirst = 35,
        GlobalAerobatic = 36,
        GlobalFlagTrigger = 37,
        GlobalEtcTrigger = 38,
        SpeedAdjust = 39,
        AvoidObstacle = 40,
        AvoidObstacleV5 = 41,
        AvoidOutRange = 42,
        AvoidTerrianByHeight = 43,
        Fire_PrepareFire = 44,
        Fire_FireMissile = 45,
        Fire_FireCannon = 46,
        Fire_FireDecoy = 47,
        SearchTarget_Default = 48,
        /// <summary>
        /// Null (49) and Temporary (50) are the two highest values, so an array indexed by state
        /// needs 51 slots to hold them.
        /// </summary>
        Null = 49,
        Temporary = 50,
    }
}
