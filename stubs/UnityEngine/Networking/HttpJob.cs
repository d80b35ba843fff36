// Stand-in for Unity's web transport under WWW and UnityWebRequest: one request run with System.Net.Http (file:// read from disk).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    internal sealed class HttpJob
    {
        static readonly HttpClient s_Client = new HttpClient { Timeout = Timeout.InfiniteTimeSpan };
        readonly CancellationTokenSource m_Cancel = new CancellationTokenSource();
        volatile bool m_Done, m_Aborted;

        internal byte[] m_Body = new byte[0];
        internal long m_Code;
        internal string m_Error;
        internal readonly Dictionary<string, string> m_Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        internal bool done { get { return m_Done; } }

        internal HttpJob(string url, string method, byte[] data, string contentType, Dictionary<string, string> headers, int timeoutSeconds)
        {
            if (timeoutSeconds > 0) m_Cancel.CancelAfter(TimeSpan.FromSeconds(timeoutSeconds));
            Task.Run(() => Run(url, method, data, contentType, headers));
        }

        internal void Abort() { m_Aborted = true; m_Cancel.Cancel(); }

        async Task Run(string url, string method, byte[] data, string contentType, Dictionary<string, string> headers)
        {
            try
            {
                if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                {
                    string path = new Uri(url).LocalPath;
                    if (File.Exists(path)) { m_Body = File.ReadAllBytes(path); m_Code = 200; }
                    else m_Error = "Cannot open file " + path;
                    return;
                }
                HttpRequestMessage msg = new HttpRequestMessage(new HttpMethod(method ?? "GET"), url);
                if (data != null)
                {
                    msg.Content = new ByteArrayContent(data);
                    if (contentType != null) msg.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(contentType);
                }
                if (headers != null)
                    foreach (var h in headers)
                        if (!msg.Headers.TryAddWithoutValidation(h.Key, h.Value) && msg.Content != null)
                        {
                            msg.Content.Headers.Remove(h.Key);
                            msg.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                        }
                using (HttpResponseMessage resp = await s_Client.SendAsync(msg, m_Cancel.Token))
                {
                    m_Code = (long)resp.StatusCode;
                    m_Body = await resp.Content.ReadAsByteArrayAsync(m_Cancel.Token);
                    foreach (var h in resp.Headers) m_Headers[h.Key] = string.Join(", ", h.Value);
                    foreach (var h in resp.Content.Headers) m_Headers[h.Key] = string.Join(", ", h.Value);
                }
            }
            catch (OperationCanceledException) { m_Error = m_Aborted ? "Request aborted" : "Request timeout"; }
            catch (Exception e) { m_Error = "Cannot connect to destination host (" + e.Message + ")"; }
            finally { m_Done = true; }
        }
    }
}
