// Stand-in for LeanCloud's AVFile: saving keeps the file on this machine (temp folder) instead of the cloud, and Url points at it.
using System;
using System.IO;
using System.Threading.Tasks;

namespace LeanCloud
{
    public class AVFile
    {
        private readonly string _name;
        private readonly byte[] _data;

        // Null until saved.
        public Uri Url { get; private set; }

        public AVFile(string name, byte[] data, string mimeType)
        {
            _name = name;
            _data = data;
        }

        public Task SaveAsync()
        {
            return Task.Run(() =>
            {
                string dir = Path.Combine(Path.GetTempPath(), "LeanCloudFiles", Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(dir);
                string path = Path.Combine(dir, _name);
                File.WriteAllBytes(path, _data);
                Url = new Uri(path);
            });
        }
    }
}
