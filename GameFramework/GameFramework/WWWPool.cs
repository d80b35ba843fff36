using System;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace GameFramework
{
    /// <summary>
    /// Runs web and file requests with at most maxCount at a time; each answer is handed to its
    /// callback on the main thread.
    /// </summary>
    public class WWWPool
    {
        static readonly HttpClient Http = new HttpClient();

        readonly SemaphoreSlim _slots;
        readonly bool _logErrors;
        readonly bool _logRequests;
        readonly CancellationTokenSource _cancel = new CancellationTokenSource();

        public WWWPool(int maxCount, bool logErrors, bool logRequests)
        {
            _slots = new SemaphoreSlim(maxCount);
            _logErrors = logErrors;
            _logRequests = logRequests;
        }

        public WWWItem Spawn()
        {
            return new WWWItem(this);
        }

        /// <summary>
        /// Drops the requests not answered yet; their callbacks are not called.
        /// </summary>
        public void Destroy()
        {
            _cancel.Cancel();
        }

        async Task<byte[]> Fetch(string url, byte[] postData)
        {
            await _slots.WaitAsync(_cancel.Token);
            try
            {
                if (_logRequests)
                {
                    UnityEngine.Debug.Log("WWWPool : " + url);
                }
                var uri = new Uri(url);
                if (uri.IsFile)
                {
                    return File.ReadAllBytes(uri.LocalPath);
                }
                var response = postData == null
                    ? await Http.GetAsync(uri, _cancel.Token)
                    : await Http.PostAsync(uri, new ByteArrayContent(postData), _cancel.Token);
                response.EnsureSuccessStatusCode();
                return await response.Content.ReadAsByteArrayAsync();
            }
            finally
            {
                _slots.Release();
            }
        }

        /// <summary>
        /// One request of the pool.
        /// </summary>
        public class WWWItem
        {
            readonly WWWPool _pool;

            internal WWWItem(WWWPool pool)
            {
                _pool = pool;
            }

            /// <summary>
            /// Gets url (posts postData when given) and calls back with success, error text and
            /// the bytes received.
            /// </summary>
            public void Communicate(string url, byte[] postData, Action<bool, string, byte[]> callback)
            {
                _pool.Fetch(url, postData).ContinueWith(t =>
                {
                    if (t.IsCanceled || _pool._cancel.IsCancellationRequested)
                    {
                        return;
                    }
                    string error = t.IsFaulted ? t.Exception.GetBaseException().Message : null;
                    if (error != null && _pool._logErrors)
                    {
                        UnityEngine.Debug.LogError("WWWPool : " + url + "\n" + error);
                    }
                    UnityAsyncHttp.Dispatcher.Post(() => callback(error == null, error, error == null ? t.Result : null));
                });
            }
        }
    }
}
