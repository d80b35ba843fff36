/*
 * Plays a '|'-separated string as a timed sequence of subtitle lines. Invoke timers hand control
 * back and forth between PlayNextWord and RestThenContinu until the queue is empty, and PlayWord
 * cancels any pending timers before it starts a new sequence.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SubtitlePageLogic : MonoSingleton<SubtitlePageLogic> {

	public UISprite back;
	public UISprite avatar;
	public UILabel subtitleLabel;
	public UIButton skipBtn;
	
	float firstBeforeTime;
	float showTime = 5.0f;
	/// <summary>
	/// Never assigned, so both this and firstBeforeTime stay 0 and those Invoke delays are zero.
	/// </summary>
	float intervalTime;
	float lastIntervalTime = 2.0f;
	
	Queue<string> talkList = new Queue<string>();
	
	
	
	
	// Use this for initialization
	void Awake () {
		ShowSubtitle(false);
		
		UIEventListener.Get(skipBtn.gameObject).onClick = Skip;
		UIEventListener.Get(skipBtn.gameObject).onPress = SpeedUp;
	}
	
	void Start () {
		
	}
	
	void Update () {
	
		
		
	}
	
	//Txt.dialogueSubtitle_dialogueSubtitle1_1.text||Shut up!|a!!!!|
	public void PlayWord(string word)
	{	
		CancelInvoke();
		if( word == null || word == string.Empty) return;
		GetTalkList(word);
		Invoke("PlayNextWord",firstBeforeTime);
		
	}
	
	void GetTalkList(string allword)
	{
		
		// Split keeps empty pieces, so a trailing '|' queues an empty line that is shown blank.
		string[] ss = allword.Split('|');
		talkList.Clear();
		for( int i = 0;i<ss.Length;i++)
		{
			talkList.Enqueue(ss[i]);
		}
	}
	
	//播放下一句对话
	void PlayNextWord()
	{	
		ShowSubtitle(true);
		if( talkList.Count > 0 )
		{
			string text = talkList.Dequeue();
			subtitleLabel.text = text;
			if( talkList.Count != 0 )
				avatar.enabled = true;
			else
			{
				avatar.enabled = false;
				skipBtn.gameObject.SetActive(false);
			}
			Invoke("RestThenContinu",showTime);
		}
		else
			ShowSubtitle(false);
	}
	
	//将当前的播放完一句对话休息,如果还有对话继续下一句
	void RestThenContinu()
	{	
		// Trace for "a|b|c": after a, two items remain, so b follows after intervalTime. After b,
		// only c is left, so the box hides for lastIntervalTime, and then c shows without the
		// avatar or the skip button.
		if(talkList.Count >1)
			Invoke("PlayNextWord",intervalTime);
		else
		{
			ShowSubtitle(false);
			Invoke("PlayNextWord",lastIntervalTime);
		}
	}
	
	//显示对话系统
	void ShowSubtitle(bool isShow)
	{
		
		back.enabled=isShow;
		avatar.enabled = isShow;
		skipBtn.gameObject.SetActive(isShow);
		subtitleLabel.enabled = isShow;
        // Hiding also resets Time.timeScale, which undoes any speed-up from SpeedUp.
        if (!isShow)
            Time.timeScale = 1;
	}
	
	//跳过这句
	void Skip(GameObject button)
	{
		if(MonoSingleton<CameraManager>.inst.movieCamera.enabled) return;
		CancelInvoke();
		PlayNextWord();
	}
	
	void SpeedUp(GameObject button , bool isPress)
	{		
		// The speed-up applies only while the movie camera is on. Holding the button runs time at
		// 10x, which also shortens the Invoke waits because they run on scaled time.
		if(!MonoSingleton<CameraManager>.inst.movieCamera.enabled){ Time.timeScale = 1;return;}
		if( isPress )
			 Time.timeScale = 10f;
		else
			 Time.timeScale = 1;
		
	}

    public override void Release() { }
}
