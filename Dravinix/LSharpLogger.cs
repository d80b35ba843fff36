/*
 * Logger handed to the script environment. Each level writes to Debug unless logmode is 0. In mode
 * 2 it also keeps the line in log2, with <W> or <E> marking warnings and errors.
 */
using System.Collections.Generic;
using MyDebug;
using CLRSharp;

public class LSharpLogger : ICLRSharp_Logger
{
	List<string> log2 = new List<string>();
	int logmode = 1;//0--mute,1--log!,2--log to buffer
	public void Log(string str)
	{
		if (logmode == 0) {
			return;
		}
		if (logmode == 2) {
			log2.Add (str);
		}
		Debug.Log (str);
	}
	public void Log_Warning(string str)
	{
		if (logmode == 0) {
			return;
		}
		if (logmode == 2) {
			log2.Add ("<W>" + str);
		}
		Debug.LogWarning (str);
	}
	public void Log_Error(string str)
	{
		if (logmode == 0) {
			return;
		}
		if (logmode == 2) {
			log2.Add ("<E>" + str);
		}
		Debug.LogError (str);
	}

}
