/*
 * Joins path parts with Path.Combine; a rooted part drops every part before it.
 */
using System.IO;

namespace GameFramework
{
    public static class PathUtils
    {
        public static string PathCombine(params string[] paths)
        {
            return Path.Combine(paths);
        }
    }
}
