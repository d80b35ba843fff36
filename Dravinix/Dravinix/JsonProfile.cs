/*
 * Keeps a profile's raw JSON text and lets each subclass parse it through Load.
 */
using UnityEngine;

namespace Dravinix{
	public abstract class JsonProfile:IJsonProfile
	{

		protected string _jsonContent;

		protected abstract void Load(string jsonContent);
		
		public void LoadProfile(string jsonContent)
		{
			// Identical text skips reparsing, and the text is stored before Load runs.
			if (_jsonContent != jsonContent)
			{
				_jsonContent = jsonContent;
				Load(jsonContent);
			}
		}
		
		public string GetJsonContent()
		{
			return _jsonContent;
		}
	}
}
