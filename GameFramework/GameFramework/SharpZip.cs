using System;
using ICSharpCode.SharpZipLib.Zip;

namespace GameFramework
{
    public static class SharpZip
    {
        /// <summary>
        /// Unpacks the zip file into outputDir; false when it cannot be read.
        /// </summary>
        public static bool DecomparessFile(string zipPath, string outputDir, string password)
        {
            try
            {
                new FastZip { Password = password }.ExtractZip(zipPath, outputDir, null);
                return true;
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogException(e);
                return false;
            }
        }
    }
}
