/*
 * Shows a stack of timed text messages in a fixed set of UILabel slots. The newest message always
 * goes in slot 0 and older ones move down one slot; once every slot is in use, the message in the
 * last slot is overwritten. Per-slot state is kept in parallel arrays that always shift together.
 * Each frame, Update fades each message in, holds it, then fades it out using real time, and hides
 * it when its time runs out. PopTxtMsg is the static entry point and needs an instance whose Awake
 * has run.
 */
using UnityEngine;
using System.Collections;
using MyDebug;
using Debug = MyDebug.Debug;

public class TxtMsgPage : MonoBehaviour 
{
	public UILabel[]	msg;
	
	private string[]	txt;		// txt to show
	private float[]		txtTime;	// when show this txt
	private float[]		txtAlpha;	// txt
	private int	totalCnt;				// total count
	private int	activeCnt;				// how many txt are show
	private float[] fadein;
	private float[] fadeout;
	private float[] sustain;
	private Color[] color;
	private float[] fadeinStep;
	private float[] fadeoutStep;
	
	private static float FADEIN = 0.1f;
	private static float FADEOUT = 1.5f;
	private static float SUSTAIN = 5.5f;
	private static Color COLOR = Color.red;
	
	void Awake() 
	{
		// The number of slots is fixed by the size of the label array set in the inspector.
		totalCnt = msg.Length;
		txt = new string[totalCnt];
		txtTime = new float[totalCnt];
		txtAlpha = new float[totalCnt];
		fadein = new float[totalCnt];
		fadeout = new float[totalCnt];
		sustain = new float[totalCnt];
		fadeinStep = new float[totalCnt];
		fadeoutStep = new float[totalCnt];
		color = new Color[totalCnt];
		for( int i = 0; i < totalCnt; i++ )
		{
			txtAlpha[i] = 0;
			fadein[i] = FADEIN;
			fadeout[i] = FADEOUT;
			sustain[i] = SUSTAIN;
			// The step is alpha change per second: a 0.1 s fade-in gives 10 per second.
			fadeinStep[i] = 1f / fadein[i];
			fadeoutStep[i] = 1f / fadeout[i];
			color[i] = COLOR;
			color[i].a = 0;
			msg[i].color = color[i];
			msg[i].gameObject.SetActive( false );
		}
		activeCnt = 0;
		_inst = this;
	}
    
	private static TxtMsgPage _inst = null;

	void OnDestroy()
	{
		_inst = null;
	}

	// show txt message in the screen, only need call this function
	// _args can contain fadein, fadeout, sustain, color
	public static void PopTxtMsg( string _txtMsg, Hashtable _args = null )
	{
		if( _inst != null )
		{
			// A wrongly typed argument throws here and is only logged: for example, "fadein"
			// passed as an int or a double fails the unboxing cast to float.
			try
			{
				_inst.PopMsg( _txtMsg, _args );
			}
			catch
			{
				Debug.LogError("PopTxtMsg error check args!");
			}
		}
		else
		{
			Debug.LogError("Need a TxtMsgPage instance in the scene!");
		}
	}
	
	// add txt mesage to TxtMsgPage
	private void PopMsg( string _txt, Hashtable _args )
	{
		activeCnt++;
		// The active count is capped at the number of slots; past that, each new message pushes
		// the oldest one out of the last slot.
		if( activeCnt > totalCnt )
		{
			activeCnt = totalCnt;
		}
		// Copying from the bottom up moves each entry before it is overwritten, which frees slot
		// 0.
		for( int i = totalCnt-1; i > 0; i-- )
		{
			txt[i] = txt[i-1];
			txtTime[i] = txtTime[i-1];
			txtAlpha[i] = txtAlpha[i-1];
			fadein[i] = fadein[i-1];
			fadeout[i] = fadeout[i-1];
			sustain[i] = sustain[i-1];
			fadeinStep[i] = fadeinStep[i-1];
			fadeoutStep[i] = fadeoutStep[i-1];
			color[i] = color[i-1];
		}
		txt[0] = _txt;
		txtTime[0] = RealTime.time;
		txtAlpha[0] = 0;
		if( _args == null )
		{
			_args = new Hashtable();
		}
		if( _args.Contains( "fadein" ) )
		{
			fadein[0] = (float)_args[ "fadein" ];
		}
		else
		{
			fadein[0] = FADEIN;
		}
		if( _args.Contains( "fadeout" ) )
		{
			fadeout[0] = (float)_args[ "fadeout" ];
		}
		else
		{
			fadeout[0] = FADEOUT;
		}
		if( _args.Contains( "sustain" ) )
		{
			sustain[0] = (float)_args[ "sustain" ];
		}
		else
		{
			sustain[0] = SUSTAIN;
		}
		if( _args.Contains( "color" ) )
		{
			color[0] = (Color)(_args[ "color" ]);
		}
		else
		{
			color[0] = COLOR;
		}

		// Negative durations are clamped to 0. Sustain is taken as given.
		fadein[0] = fadein[0] < 0 ? 0 : fadein[0];
		fadeout[0] = fadeout[0] < 0 ? 0 : fadeout[0];

		// A zero duration gets a very large step, so the fade finishes in a single frame instead
		// of dividing by zero.
		fadeinStep[0] = fadein[0] == 0 ? 999999 : 1f / fadein[0];
		fadeoutStep[0] = fadeout[0] == 0 ? 999999 : 1f / fadeout[0];

		for( int i = 0; i < activeCnt; i++ )
		{
			// Only the text is refreshed here; each slot's color and alpha are applied in the next
			// Update.
			msg[i].text = txt[i];
			msg[i].gameObject.SetActive( true );
		}
	}
	
	void Update() 
	{
		// The count is copied first, so every slot active at the start of the frame is still
		// processed even if activeCnt shrinks during the loop.
		int cnt = activeCnt;
		for( int i = 0; i < cnt; i++ )
		{
			float sustainTime = RealTime.time - txtTime[i];
			// With the defaults, a message fades in over 0–0.1 s, holds at full alpha until 5.6 s,
			// fades out until 7.1 s and is then hidden.
			if( sustainTime < fadein[i] )
			{
				txtAlpha[i] += RealTime.deltaTime * fadeinStep[i];
			}
			else if( sustainTime < ( fadein[i] + sustain[i] ) )
			{
				txtAlpha[i] = 1;
			}
			else
			{
				txtAlpha[i] -= RealTime.deltaTime * fadeoutStep[i];
				// Once fade in, hold and fade out have all passed, the slot is hidden and activeCnt
				// drops past any hidden slots at the end.
				if( sustainTime > ( fadein[i] + sustain[i] + fadeout[i] ) )
				{
					txtAlpha[i] = 0;
					msg[i].gameObject.SetActive( false );
					while( activeCnt > 0 && !msg[activeCnt-1].gameObject.activeSelf ) activeCnt--;
				}
			}
			// The stored color's alpha is rewritten every frame, so the red default or a custom
			// color fades as a whole.
			color[i].a = txtAlpha[i];
			msg[i].color = color[i];
		}
	}
}
