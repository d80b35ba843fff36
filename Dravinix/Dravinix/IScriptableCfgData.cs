/*
 * Config loaded from a Unity ScriptableObject and named by ConfigFileName.
 */
using UnityEngine;

namespace Dravinix
{
	public interface IScriptableCfgData 
	{
		string ConfigFileName {get;}
        void LoadConfig(ScriptableObject scriptableObject);
	}
}
