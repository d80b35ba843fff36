/// <summary>
/// Creates one shared CloudContainer on the first read of the property and returns that same
/// instance afterwards.
/// </summary>
public static class Game
{
    private static CloudContainer _CloudContainer = null;

    public static CloudContainer CloudContainer
    {
        get
        {
            if (_CloudContainer == null)
            {
                _CloudContainer = new CloudContainer();
            }
            return _CloudContainer;
        }
    }
}
