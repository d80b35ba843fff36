/*
 * Fades a cloud sprite by its distance to the active camera and turns it to face that camera.
 * Start waits for the terrain to load. It then takes the color from the CloudManager on the root
 * object with alpha 0, and gives the parent a random spin about z. After that, Update handles
 * visible clouds only: it picks CameraManager's current camera, or else Camera.main, turns the
 * sprite toward it and sets its alpha.
 */
using UnityEngine;
using System.Collections;

public class CloudController : MonoBehaviour
{
    /// <summary>
    /// 控制最大渲染距离
    /// </summary>
    int showDis = 20250000;

    /// <summary>
    /// 保持不变的距离
    /// </summary>
    int standDis = 9000000;

    /// <summary>
    /// 开始淡出的近距离
    /// </summary>
    int unShowDis = 250000;

    public Color color = new Color(1, 1, 1, 1);
    SpriteRenderer cloud;
    Transform myTransform;
    Transform camTrans;
    CloudManager manager;

    float maxAlpha = 0.8f;
    float distance;
    float a;
    bool isStart = false;
    Vector3 position;

    void Awake()
    {
        myTransform = transform;
        cloud = myTransform.GetComponent<SpriteRenderer>();
        manager = myTransform.root.GetComponent<CloudManager>();
    }

    IEnumerator Start()
    {
        while (!MonoSingleton<TerrainManager>.inst.IsTerrainLoaded)
        {
            yield return null;
        }
        isStart = true;
        color = manager.cloudColor;
        color.a = 0;
        cloud.color = color;

        myTransform.parent.Rotate(0, 0, Random.value * 360);
    }

    void Update()
    {
        if (!cloud.isVisible || !isStart)
        {
            return;
        }
        if (MonoBehaviourSingleton<CameraManager>.Exist() && MonoBehaviourSingleton<CameraManager>.inst.CurrentCamera)
        {
            camTrans = MonoBehaviourSingleton<CameraManager>.inst.CurrentCamera.transform;
        }
        else
        {
            camTrans = Camera.main.transform;
        }

        if (camTrans)
        {
            position = camTrans.position;

            distance = (myTransform.position - position).sqrMagnitude;
            myTransform.LookAt(position);

            // The thresholds are compared with the squared distance, so they stand for 4500, 3000
            // and 500 units. The cloud is fully shown between 500 and 3000 units, and fades
            // linearly outward to 4500 and inward to the camera. For example, a squared distance
            // of 14625000 gives a = 1 - 5625000/11250000 = 0.5, stored as alpha 0.4 after the 0.8
            // cap.
            if (distance > showDis)
            {
                a = 0;
            }
            else if (distance > standDis)
            {
                a = 1 - (distance - standDis) / (showDis - standDis);
            }
            else if (distance > unShowDis)
            {
                a = 1;
            }
            else if (distance <= unShowDis)
            {
                a = distance / unShowDis;
            }

            if (cloud.enabled)
            {
                color.a = Mathf.Clamp01(a);
                color.a *= maxAlpha;
                cloud.color = color;
            }
        }
    }
}
