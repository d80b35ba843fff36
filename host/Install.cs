using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace Host
{
    // Installs the app into the data folder as Unity's build makes it: Data/Resources from
    // Assets/Resources, each folder of Assets/StreamingAssets that holds files packed into one bundle
    // under Data/StreamingAssets/Windows with the bundle manifest, bundles under encrypted/ encrypted
    // with the game's DESEncryption and the HardCode key, the StreamingAssetsManifest that lists them,
    // and the About asset whose version code tells the game that the app's data changed.
    public static class Install
    {
        const string Platform = "Windows";

        public static void Run(string assets)
        {
            string resources = Path.Combine(Application.dataPath, "Resources");
            Copy(Path.Combine(assets, "Resources"), resources);

            string streaming = Path.Combine(assets, "StreamingAssets"), output = Path.Combine(Application.streamingAssetsPath, Platform);
            var builds = new List<string>();
            var paths = new List<string>();
            foreach (string dir in Directory.GetDirectories(streaming, "*", SearchOption.AllDirectories).Where(d => Directory.GetFiles(d).Length > 0).OrderBy(d => d, StringComparer.Ordinal))
            {
                string name = Path.GetRelativePath(streaming, dir).Replace('\\', '/');
                byte[] bundle = Pack(Directory.GetFiles(dir));
                if (name.StartsWith("encrypted/"))
                    bundle = DESEncryption.Encrypt(bundle, HardCode.AssetBundle);
                string file = Path.Combine(output, name);
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                File.WriteAllBytes(file, bundle);
                builds.Add("{\"AssetBundleName\":\"" + name + "\",\"Sha1\":\"" + Convert.ToHexString(SHA1.HashData(bundle)) + "\"}");
                paths.Add("\"" + Platform + "/" + name + "\"");
            }
            int versionCode = BitConverter.ToInt32(SHA1.HashData(Encoding.UTF8.GetBytes(string.Join(",", builds) + Stamp(resources)))) & int.MaxValue;
            File.WriteAllText(Path.Combine(output, Platform), "{\"Platform\":\"" + Platform + "\",\"VersionCode\":" + versionCode + ",\"Builds\":[" + string.Join(",", builds) + "]}");
            paths.Add("\"" + Platform + "/" + Platform + "\"");
            File.WriteAllText(Path.Combine(resources, "StreamingAssetsManifest.asset.json"), "{\"m_Script\":\"GameFramework.StreamingAssetsManifest\",\"Paths\":[" + string.Join(",", paths) + "]}");
            File.WriteAllText(Path.Combine(resources, "About.asset.json"), "{\"m_Script\":\"GameFramework.About\",\"VersionCode\":" + versionCode + "}");
        }

        static void Copy(string from, string to)
        {
            foreach (string f in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            {
                string dest = Path.Combine(to, Path.GetRelativePath(from, f));
                Directory.CreateDirectory(Path.GetDirectoryName(dest));
                File.Copy(f, dest, true);
            }
        }

        // Files as one bundle of the stand-in's form (a zip), the same bytes for the same files; a folder
        // gives all the files under it.
        internal static byte[] Pack(params string[] files)
        {
            var zip = new MemoryStream();
            using (var archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
                foreach (string f in files.SelectMany(f => Directory.Exists(f) ? Directory.GetFiles(f, "*", SearchOption.AllDirectories) : new[] { f }).OrderBy(f => f, StringComparer.Ordinal))
                {
                    ZipArchiveEntry entry = archive.CreateEntry(Path.GetFileName(f));
                    entry.LastWriteTime = new DateTimeOffset(2000, 1, 1, 0, 0, 0, TimeSpan.Zero);
                    using (Stream s = entry.Open()) s.Write(File.ReadAllBytes(f));
                }
            return zip.ToArray();
        }

        static string Stamp(string dir)
        {
            return string.Join(",", Directory.GetFiles(dir, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal)
                .Where(f => !f.EndsWith("About.asset.json") && !f.EndsWith("StreamingAssetsManifest.asset.json"))
                .Select(f => Convert.ToHexString(SHA1.HashData(File.ReadAllBytes(f)))));
        }
    }
}
