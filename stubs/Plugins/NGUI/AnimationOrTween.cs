// Stand-in for NGUI's AnimationOrTween enums: play direction and what to do with disabled or finished targets.
namespace AnimationOrTween
{
    public enum Direction { Reverse = -1, Toggle = 0, Forward = 1 }
    public enum EnableCondition { DoNothing, EnableThenPlay }
    public enum DisableCondition { DisableAfterReverse = -1, DoNotDisable = 0, DisableAfterForward = 1 }
}
