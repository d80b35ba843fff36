using UnityEngine;

public class RoomListTab : MonoBehaviour
{
    public UIButtonObjects V1;
    public UIButtonObjects V2;

    // Use this for initialization
    void Awake()
    {
        // The first room tab is selected on Awake, before any OnEnable logic on the page runs.
        V1.OnClick();
    }
}
