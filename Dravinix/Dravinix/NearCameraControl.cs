/*
 * Each LateUpdate copies the far camera's enabled state and field of view to this Camera and sets
 * its depth one higher, so it draws after the far camera.
 */
using UnityEngine;

//近景摄像机控制

namespace Dravinix
{
    public class NearCameraControl : MonoBehaviour
    {
        public Camera farCamera;

        void Start()
        {

        }

        void LateUpdate()
        {
            //l 每帧监测主摄像机是否打开，同时同步其视野跟渲染深度
            GetComponent<Camera>().enabled = farCamera.enabled;
            GetComponent<Camera>().fieldOfView = farCamera.fieldOfView;
            GetComponent<Camera>().depth = farCamera.depth + 1;

        }
    }
}
