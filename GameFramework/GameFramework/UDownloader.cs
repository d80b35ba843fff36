/*
 * Downloads one URL to a file on a pool task and reports the result on the calling thread.
 * DownloadAsync starts the task, which streams the body to disk, can resume from the file's
 * current length, and counts bytes with Interlocked. Update, called once per frame, raises a
 * progress event, then exactly once raises either completion or failure when the task ends.
 * Release cancels the shared token, and the outcome is reported at the next Update.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace GameFramework
{
    /// <summary>
    /// Downloads one file to a path on a worker task. Update, called each frame on the main thread,
    /// reports progress and then completion or failure through the events.
    /// </summary>
    public class UDownloader
    {
        /// <summary>
        /// One static HttpClient serves all instances, so downloads share its connections.
        /// </summary>
        static readonly HttpClient Http = new HttpClient();

        public event Action<string, string, float> OnDownloadCompleted;
        public event Action<string, long, long, float> OnDownloadProgress;
        public event Action<string, string, Exception> OnDownloadFailed;

        public string Url { get; private set; }

        string _savePath;
        long _received;
        long _total;
        DateTime _start;
        Task _task;
        /// <summary>
        /// After the single report this stays true, so Update goes quiet and each instance serves
        /// one download.
        /// </summary>
        bool _reported;
        readonly CancellationTokenSource _cancel = new CancellationTokenSource();

        /// <summary>
        /// With resume, bytes already in savePath are kept and only the rest is asked for.
        /// </summary>
        public void DownloadAsync(string url, string savePath, bool resume)
        {
            Url = url;
            _savePath = savePath;
            _start = DateTime.Now;
            // If the token is already cancelled, Task.Run never starts the work and the task ends
            // as canceled.
            _task = Task.Run(() => Download(resume), _cancel.Token);
        }

        async Task Download(bool resume)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(_savePath));
            // With resume and 300 bytes on disk, the request asks for "bytes=300-" and the file is
            // opened to append.
            long offset = resume && File.Exists(_savePath) ? new FileInfo(_savePath).Length : 0;
            var request = new HttpRequestMessage(HttpMethod.Get, Url);
            if (offset > 0)
            {
                request.Headers.Range = new System.Net.Http.Headers.RangeHeaderValue(offset, null);
            }
            using (var response = await Http.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, _cancel.Token))
            {
                // A non-success status throws HttpRequestException, which faults the task, and
                // Update then reports the failure.
                response.EnsureSuccessStatusCode();
                // If the server sends 700 more bytes, the total is 1000; with no Content-Length
                // the total equals the offset.
                _total = offset + (response.Content.Headers.ContentLength ?? 0);
                _received = offset;
                using (var source = await response.Content.ReadAsStreamAsync())
                using (var file = new FileStream(_savePath, offset > 0 ? FileMode.Append : FileMode.Create))
                {
                    var buffer = new byte[64 * 1024];
                    int read;
                    while ((read = await source.ReadAsync(buffer, 0, buffer.Length, _cancel.Token)) > 0)
                    {
                        await file.WriteAsync(buffer, 0, read, _cancel.Token);
                        // Interlocked lets Update on the main thread read a consistent 64-bit
                        // count while this task writes it.
                        Interlocked.Add(ref _received, read);
                    }
                }
            }
        }

        public void Update()
        {
            if (_task == null || _reported)
            {
                return;
            }
            float seconds = (float)(DateTime.Now - _start).TotalSeconds;
            long received = Interlocked.Read(ref _received);
            // The rate counts the resumed bytes too; 1000 bytes after 4 seconds gives 250 bytes
            // per second.
            OnDownloadProgress?.Invoke(Url, received, _total, seconds > 0 ? received / seconds : 0);
            if (!_task.IsCompleted)
            {
                return;
            }
            // The flag is set before either event fires, so even a handler that calls Update again
            // cannot cause a second report.
            _reported = true;
            if (_task.IsFaulted || _task.IsCanceled)
            {
                // GetBaseException unwraps the task's AggregateException; a canceled task has no
                // Exception, so an OperationCanceledException carrying the URL is made.
                OnDownloadFailed?.Invoke(Url, _savePath, _task.Exception != null ? _task.Exception.GetBaseException() : new OperationCanceledException(Url));
            }
            else
            {
                OnDownloadCompleted?.Invoke(Url, _savePath, seconds);
            }
        }

        /// <summary>
        /// Stops a download still running.
        /// </summary>
        public void Release()
        {
            _cancel.Cancel();
        }

        /// <summary>
        /// A byte count as shown to the player, e.g. 1536 gives "1.50KB".
        /// </summary>
        public static string GetShownSize(double size)
        {
            string[] units = { "B", "KB", "MB", "GB" };
            int unit = 0;
            // Dividing stops at GB, so 2 TB gives "2048GB"; values under 1024 keep bytes, so 1000
            // gives "1000B".
            while (size >= 1024 && unit < units.Length - 1)
            {
                size /= 1024;
                unit++;
            }
            // "0.##" keeps at most two decimals, drops trailing zeros and uses the current
            // culture's separator, so 1536 gives "1.5KB" and 1024 gives "1KB".
            return size.ToString("0.##") + units[unit];
        }
    }
}
