/*
 * Config loaded from a text string and named by ConfigFileName.
 */
using UnityEngine;

namespace Dravinix
{
	public interface ITextCfgData 
	{
		string ConfigFileName {get;}
		void LoadConfig(string cfgDataContent);
	}
}
