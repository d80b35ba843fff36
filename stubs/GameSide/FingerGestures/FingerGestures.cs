// Stand-in for FingerGestures' FingerGestures class: the swipe directions and how a move maps to one.
using UnityEngine;

public class FingerGestures : MonoBehaviour
{
    public enum SwipeDirection { None, Right, Left, Up, Down, UpperLeftDiagonal, UpperRightDiagonal, LowerRightDiagonal, LowerLeftDiagonal }

    // The nearest of the eight directions (45 degrees each) to a screen-space move.
    internal static SwipeDirection GetSwipeDirection(Vector2 move)
    {
        if (move == Vector2.zero) return SwipeDirection.None;
        int sector = Mathf.RoundToInt(Mathf.Atan2(move.y, move.x) * Mathf.Rad2Deg / 45f);
        switch ((sector + 8) % 8)
        {
            case 0: return SwipeDirection.Right;
            case 1: return SwipeDirection.UpperRightDiagonal;
            case 2: return SwipeDirection.Up;
            case 3: return SwipeDirection.UpperLeftDiagonal;
            case 4: return SwipeDirection.Left;
            case 5: return SwipeDirection.LowerLeftDiagonal;
            case 6: return SwipeDirection.Down;
            default: return SwipeDirection.LowerRightDiagonal;
        }
    }
}
