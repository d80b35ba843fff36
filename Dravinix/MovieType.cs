/// <summary>
/// How a movie shot places its camera; behind the camera means the movie camera stays hidden.
/// </summary>
public enum MovieType
{
    BehindCamera,
}
