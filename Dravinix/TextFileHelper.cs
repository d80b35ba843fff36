/*
 * Static file helpers that write or read whole text files and check existence, logging errors
 * instead of throwing. The IgnoreSuffix variants try the path with .txt, .xml and .json appended,
 * then the bare path, and use the first one that exists.
 */
using System;
using System.IO;
using MyDebug;

public class TextFileHelper{
	private  static readonly string[] ConfigFileExt=new string[]{".txt",".xml",".json",string.Empty};

	public static bool SaveTextToFile(string _filePath, string _text)
	{
		bool _isSuccess = false;
		FileStream fs = null;
		TextWriter tw = null;
		try {
			// OpenOrCreate does not truncate, so SetLength(0) is what stops a shorter text from
			// leaving the end of the old content behind.
			fs = File.Open (_filePath, FileMode.OpenOrCreate);
			//清空原来flash数据
			fs.SetLength (0);
			tw = new StreamWriter (fs);
			tw.Write (_text);
			if(tw!=null){
				tw.Close ();
			}
			if(fs!=null){
				fs.Close ();
			}
			// Reached only after the write and both closes succeed; any exception leaves the
			// result false.
			_isSuccess = true;
		
		} catch (Exception e) {
			Debug.Log (e);
			Debug.LogError ("SaveTextToFile ERROR:" + _filePath);
			if(tw!=null){
				tw.Close ();
			}
			if(fs!=null){
				fs.Close ();
			}
		}
		return _isSuccess;
	}
	
	public static string ReadTextFromFile(string _filePath)
	{
		string _text = null;
		FileStream fs = null;
		TextReader tr = null;
		try {
			// OpenOrCreate creates a missing file, so a missing path returns an empty string
			// rather than null; null is returned only when an exception occurs.
			fs = File.Open (_filePath, FileMode.OpenOrCreate);
			tr = new StreamReader (fs);
			
			_text = tr.ReadToEnd ();
			if(tr!=null){
				tr.Close ();
			}
			if(fs!=null){
				fs.Close ();
			}
		} catch (Exception e) {
			Debug.Log(e);
			Debug.LogError ("ReadTextToFile ERROR:" + _filePath);
			if(tr!=null){
				tr.Close ();
			}
			if(fs!=null){
				fs.Close ();
			}
		}
		return _text;
	}

	public static string ReadTextFromFileIgnoreSuffix(string _filePath)
	{
		string _text = null;
		FileStream fs = null;
		TextReader tr = null;
		try {
			//根据后缀名
			string[] fileExt=new string[]{".txt",".xml",".json",string.Empty};
			foreach(string _ext in fileExt)
			{
				string filePath=_filePath+_ext;
				if(File.Exists(filePath))
				{
					fs = File.Open (filePath, FileMode.OpenOrCreate);
					break;
				}
			}
			// No matching file leaves fs null, so the method returns null without creating
			// anything.
			if(fs!=null)
			{
				tr = new StreamReader (fs);
				_text = tr.ReadToEnd ();
			}
			
			if(tr!=null){
				tr.Close ();
			}
			if(fs!=null){
				fs.Close ();
			}
		} catch (Exception e) {
			Debug.LogException(e);
			
			if(tr!=null){
				tr.Close ();
			}
			if(fs!=null){
				fs.Close ();
			}
		}
		return _text;
	}

	/// <summary>
	/// 判断档案是否存在
	/// </summary>
	/// <returns><c>true</c>, if the file exists, <c>false</c> otherwise.</returns>
	/// <param name="filePath">File path.</param>
	public static bool IsFileExist(string filePath)
	{
		return File.Exists (filePath);
	}
	public static bool IsFileExistIgnoreSuffix(string filePath)
	{
		bool retVal = false;
		foreach(string ext in ConfigFileExt)
		{
			string fileFullPath=filePath+ext;
			if(File.Exists(fileFullPath))
			{
				retVal=true;

				break;
			}
		}
		return retVal;
	}






}
