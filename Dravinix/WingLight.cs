/*
 * A billboard light sprite on a plane. It removes itself outside a battle and turns each frame
 * toward the CameraManager camera, or else the Han camera, and destroys itself when neither
 * exists. Flicker loops forever: alpha fades from 1 to 0.5 over 0.2 s, rises back to 1, then holds
 * bright for 2 s before the next dip.
 */
using UnityEngine;
using Dravinix;
using System.Collections;


public class WingLight : PlaneComponentInHan
{
    Transform myTransform;
    SpriteRenderer	sprite;
    // Use this for initialization
    void Start()
    {
        // Destroy takes effect at the end of the frame, so the rest of Start, including the
        // coroutine, still runs.
        if( !BattleManager.Exist() ) { Destroy(gameObject);}
        myTransform = transform;
        sprite = GetComponent<SpriteRenderer>();
		
		StartCoroutine(Flicker());
    }
    // Update is called once per frame
    void Update()
    {

        if( MonoBehaviourSingleton<CameraManager>.Exist()){
            myTransform.LookAt(MonoBehaviourSingleton<CameraManager>.inst.CurrentCamera.transform);
        }else if( MonoSingleton<Han>.Exist() ) {
            if(MonoSingleton<Han>.inst.camera != null ){
                myTransform.LookAt(MonoSingleton<Han>.inst.camera.transform);
            }
        }else {
            Destroy(gameObject);
        }
    }

    IEnumerator Flicker(){
        float needTime = 0.2f;
        float passTime = 0f;
		bool isToShow = false;
		Color col = Color.white;
		float lightTime = 2f;
		while(true)
		{
			//闪动
			if(passTime<needTime)
			{
				passTime += Time.deltaTime;
				// lerpVal can go past 1 on the last frame of a fade; Mathf.Lerp clamps it, so
				// alpha stays between 0.5 and 1.
				float lerpVal = passTime / needTime;
				if(isToShow){
					col.a = Mathf.Lerp(0.5f, 1f, lerpVal);
				}else {
					col.a = Mathf.Lerp(1f, 0.5f, lerpVal);
				}
				sprite.color = col;
			}else {
				if(isToShow){
					//两个flicker之间的间隔
					yield return new WaitForSeconds(lightTime);
				}
				isToShow = !isToShow;
				passTime = 0f;
			}
			yield return null;
		}
    }
}
