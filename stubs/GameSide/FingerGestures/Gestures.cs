// Stand-in for FingerGestures' gesture types (Gesture, DiscreteGesture, ContinuousGesture, Drag/Swipe/LongPress/Pinch/Twist): what a recognizer reports.
// Compiled with the game: ContinuousGesture's phase is the game's own ContinuousGesturePhase (Dravinix/Define.cs), SwipeGesture is a PresentSwipeGesture.
using UnityEngine;

public abstract class Gesture
{
    public Vector2 Position { get; set; }
    public Vector2 StartPosition { get; set; }
    public int ClusterId { get; set; }
}

public abstract class DiscreteGesture : Gesture
{
}

public abstract class ContinuousGesture : Gesture
{
    public ContinuousGesturePhase Phase { get; set; }
}

namespace DigitalRubyShared
{
    // The game names the drag gesture also by this name; the global DragGesture derives from it.
    public class DragGesture : ContinuousGesture
    {
        public Vector2 DeltaMove { get; set; }
    }
}

public class DragGesture : DigitalRubyShared.DragGesture
{
}

// The game's swipe handlers take it as the project's PresentSwipeGesture, which holds its values.
public class SwipeGesture : PresentSwipeGesture
{
}

public class LongPressGesture : DiscreteGesture
{
}

public class PinchGesture : ContinuousGesture
{
}

public class TwistGesture : ContinuousGesture
{
}
