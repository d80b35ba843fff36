/*
 * Shows a bullet-hole sprite each time the "PlayerBeHitByCannon" message arrives, using the first
 * slot not already showing one. Each hole plays a sound, gets a random spin and a scale from 0.5
 * to 1.5, fades from full alpha to zero over one second, then frees its slot.
 */
using UnityEngine;
using Dravinix;
using System.Collections;

public class BulletHoleControl : MonoBehaviour 
{
	public UISprite[] holes;
	bool[] holeIsShow;
	void Awake()
	{
		holeIsShow = new bool[holes.Length];
		foreach (var p in holes) 
		{
			p.enabled = false;
		}
		Messenger.AddListener("PlayerBeHitByCannon", ShowBulletHole);
	}

	void OnDestroy()
	{
		Messenger.RemoveListener("PlayerBeHitByCannon", ShowBulletHole);
	}
	
	void ShowBulletHole()
	{
		for (int i=0; i<holeIsShow.Length; ++i) 
		{
			// When every slot is busy, the hit shows no new hole.
			if(!holeIsShow[i])
			{
				StartCoroutine(ShowHoleReal(i));
				break;
			}
		}
	}

	IEnumerator ShowHoleReal(int index)
	{	
		UnitsAudioHelper.PlayeUIClip("Cannon_exp");
		holeIsShow[index] = true;
		UISprite sprite = holes[index];
		sprite.enabled = true;
		sprite.alpha = 1f;
		sprite.transform.localEulerAngles = new Vector3(0,0,Random.value*360);
		sprite.transform.localScale = Vector3.one*Random.Range(0.5f,1.5f);
		float needTime = 1f, passTime = 0f;
		while(passTime < needTime)
		{
			passTime += Time.deltaTime;
			sprite.alpha = Mathf.Lerp(1f,0f,passTime/needTime);
			yield return null;
		}
		sprite.enabled = false;
		holeIsShow[index] = false;
		
	}
}
