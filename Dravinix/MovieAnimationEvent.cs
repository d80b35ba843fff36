/*
 * Plays every clip on this object's legacy Animation component in order, starting in Init (run
 * from Start when autoRun is set). Update advances to the next clip when playback stops, and after
 * the last clip it broadcasts "MovieEnd".
 */
using UnityEngine;
using System.Collections.Generic;
using MyDebug;

public class MovieAnimationEvent: MonoBehaviour
{
    private bool lastFrameIsPlaying = false;
    private int index = 0;
    private List<string> clipNames = new List<string>();
	
	public bool autoRun = false;
	
    void Start()
    {
		if(autoRun)
			Init();
    }
	
	
	
	public void Init()
	{
        clipNames = new List<string>();
        foreach (AnimationState state in animation)
        {
            MyDebug.Debug.Log(state.name);
            clipNames.Add(state.name);
        }
        animation.Play(clipNames[0]);
	}
	
	
    void Update()
    {
        if (!animation)
        {
            return;
        }
        // The previous frame's flag makes the advance fire once, on the frame playback changes
        // from playing to stopped, not on every idle frame.
        if (!animation.isPlaying && lastFrameIsPlaying)
        {
            index += 1;
            if (index < clipNames.Count)
            {
                animation.PlayQueued(clipNames[index], QueueMode.PlayNow);
            }
            else
            {
                AnimationEnd();
            }
        }
        lastFrameIsPlaying = animation.isPlaying;
    }

    public void AnimationEnd()
    {
        Messenger.Broadcast("MovieEnd");
    }
}
