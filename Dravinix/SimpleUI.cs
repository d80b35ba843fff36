/*
 * Maps swipes to aerobatic manoeuvres broadcast as StartAerobatic, ignoring swipes that start over
 * a 2D collider on layer 8 under the HUD camera. Button handlers forward press and release to
 * FightOperateController's speed up/down calls, and Update shows speed and altitude rounded to
 * integers.
 */
using UnityEngine;

public class SimpleUI : MonoBehaviour
{
    public UILabel spdLabel;
    public UILabel altLabel;
    public FlyController controller;

    void Awake()
    {
        // Subscribed here and removed in OnDestroy so the static event holds no handler of a
        // destroyed component.
        ExtFingerGestures.OnPresentSwipeEvt += FingerGestures_OnFingerSwipe;
    }


    void OnDestroy()
    {
        ExtFingerGestures.OnPresentSwipeEvt -= FingerGestures_OnFingerSwipe;
    }


    private void FingerGestures_OnFingerSwipe(PresentSwipeGesture gesture)
    {
        Vector2 pos = gesture.StartPosition;
        // Converts the swipe's starting screen point into HUD-camera world space for the 2D
        // overlap test.
        Vector3 newPos = MonoBehaviourSingleton<CameraManager>.inst.HUDCamera.ScreenToWorldPoint(new Vector3(pos.x, pos.y, 0));
        Vector2 nowPos = new Vector3(newPos.x, newPos.y);

        // The mask 1 << 8 tests only layer 8; any collider there under the start point cancels the
        // manoeuvre.
        if (Physics2D.OverlapPoint(nowPos, (1 << 8)) != null)
            return;
        FingerGestures.SwipeDirection sub = gesture.SubHorizDirection;
        FingerGestures.SwipeDirection dir = gesture.Direction;

        // Up gives Climbout, Down gives FlipFlop, any leftward or rightward swipe including
        // diagonals gives RollLeft or RollRight; any other direction does nothing.
        switch (dir)
        {
            case FingerGestures.SwipeDirection.Up:  //拉起
                BrocastStartAerobaticMsg(AerobaticType.Climbout);
                break;
            case FingerGestures.SwipeDirection.Down:  //Monster Loop
                BrocastStartAerobaticMsg(AerobaticType.FlipFlop);
                break;
            case FingerGestures.SwipeDirection.Left:
            case FingerGestures.SwipeDirection.LowerLeftDiagonal:
            case FingerGestures.SwipeDirection.UpperLeftDiagonal:
                BrocastStartAerobaticMsg(AerobaticType.RollLeft);
                break;
            case FingerGestures.SwipeDirection.Right:
            case FingerGestures.SwipeDirection.LowerRightDiagonal:
            case FingerGestures.SwipeDirection.UpperRightDiagonal:
                BrocastStartAerobaticMsg(AerobaticType.RollRight);
                break;
        }
    }

    public void PressSpeedUp()
    {
        //当玩家直接按下加/减速按键的时候，立刻减速/加速
        FightOperateController.Inst.SpeedingUp();
    }

    public void ReleaseSpeedUp()
    {
        FightOperateController.Inst.CanncelSpeedingUp();
    }

    public void PressSpeedDown()
    {
        FightOperateController.Inst.SpeedingDown();
    }

    public void ReleaseSpeedDown()
    {
        FightOperateController.Inst.CancelSpeedingDown();
    }

    private void BrocastStartAerobaticMsg(AerobaticType aType)
    {
        Messenger<AerobaticType>.Broadcast("StartAerobatic", aType);
    }

	// Update is called once per frame
	void Update () 
    {
        // Shown speed adds the gravity component to engine speed: 212.4 + 8.3 = 220.7 displays as
        // 221.
        spdLabel.text = Mathf.RoundToInt(controller.powerSystem.currentSpeed + controller.powerSystem.currentGravitySpeed).ToString();
        // Altitude is the plane's world y position.
        altLabel.text = Mathf.RoundToInt(controller.planeTrans.position.y).ToString();
    }
}
