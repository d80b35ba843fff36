/*
 * Holds inspector-assigned references to the HUD camera and two other scene cameras.
 */
using UnityEngine;

public class Bridge : MonoBehaviour
{
    //HUD（固定对象，HUD相关
    public GameObject HUDCamera;
    public Camera HUDCamera_camera;

    public GameObject lookOnCamera;
    public Camera autoCamera;
}
