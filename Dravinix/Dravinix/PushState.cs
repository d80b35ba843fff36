/// <summary>
/// Push status of a plane as PushPlaneProfile.GetPlanePushStatus gives it (1: on offer now).
/// </summary>
public enum PushState
{
    IsPushing = 1,
}
