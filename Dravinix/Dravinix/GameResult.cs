/*
 * Match outcomes, with None as the zero default.
 */
namespace Dravinix
{
    public enum GameResult
    {
        None = 0,
        Win = 1,
        Lose = 2,
        Planish = 3,
    }
}
