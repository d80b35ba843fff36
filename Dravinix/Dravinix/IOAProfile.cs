namespace Dravinix
{
    /// <summary>
    /// The activity data of the profile, which OAProfile hands on to the activity profiles.
    /// </summary>
    public interface IOAProfile : IJsonProfile
    {
    }
}
