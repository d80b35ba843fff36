/*
 * Static helpers that read a config file's text through the loader and reload all config data.
 */
using UnityEngine;
using XLua;

namespace Dravinix
{
    public static class ConfigDataHelper
    {
        public static string ReadFileContent(string fileName)
        {
            var t = Loader.ConfigLoader(fileName);
            // Returns null instead of throwing when the loader finds nothing.
            return t == null ? null : t.text;
        }

        public static void ReloadAllConfig()
        {
            CfgDataCollection.ReloadAll();
        }
    }
}
