/*
 * Spins the object about its local Z axis, alternating a 6 s phase that eases speed toward 60
 * degrees per second with an 8 s phase that eases it toward -2000, and pauses itself while not
 * visible.
 */
using UnityEngine;

//特殊的 旋转器 这种类, 可以让物体一直有特效的旋转, 比如螺旋桨
public class PropellerRotate : MonoBehaviour
{
    public float interval = 1f; //间隔瞬间的旋转角度...

    //自身的Transform;
    private Transform myTransform;
    private float rotateTime;
    private float rotateSpeed = 60f;
    private float lowSpeedTime = 6f;
    private float highSpeedTime = 8f;

    //先慢速旋转6s, 然后快速旋转8s;
    private bool isLowSpeedRotate = true;

    void Awake()
    {
        myTransform = transform;
    }
        
    void Update()
    {
        if (isLowSpeedRotate)
        {
            if (rotateTime < lowSpeedTime) 
                rotateTime += Time.deltaTime;
            else
            {
                // Entering the fast phase drops speed to -1. Each frame then closes only 0.1 x
                // deltaTime of the gap to -2000, reaching roughly -1100 after 8 s.
                rotateSpeed = -1f;
                rotateTime = 0;
                isLowSpeedRotate = false;
            }
            rotateSpeed = Mathf.Lerp(rotateSpeed, 60, Time.deltaTime);
        }
        else
        {
            if (rotateTime < highSpeedTime) 
                rotateTime += Time.deltaTime;
            else
            {
                // Entering the slow phase jumps to 2000, which then eases back toward 60 at a rate
                // of deltaTime per frame.
                rotateSpeed = 2000;
                rotateTime = 0;
                isLowSpeedRotate = true;
            }
            rotateSpeed = Mathf.Lerp(rotateSpeed, -2000, Time.deltaTime*0.1f);
        }            
        myTransform.Rotate(Vector3.forward * Time.deltaTime * rotateSpeed);       
    }
    void OnBecameVisible()
    {
        enabled = true;
    }

    //当渲染器不被任何摄像机可见时, 则会触发这个方法...
    void OnBecameInvisible()
    {
        enabled = false;
    }
}
