// Stand-in for Unity's UnityEngine.Networking.UnityWebRequest and its handlers: an HTTP request over System.Net.Http.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        readonly Dictionary<string, string> m_Headers = new Dictionary<string, string>();
        HttpJob m_Job;
        bool m_Completed;

        public UnityWebRequest() { }
        public UnityWebRequest(string url) { this.url = url; }
        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
        {
            this.url = url; this.method = method; this.downloadHandler = downloadHandler; this.uploadHandler = uploadHandler;
        }

        public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, "GET", new DownloadHandlerBuffer(), null); }
        public static UnityWebRequest Post(string uri, WWWForm formData)
        {
            UnityWebRequest r = new UnityWebRequest(uri, "POST", new DownloadHandlerBuffer(), new UploadHandlerRaw(formData.data));
            r.uploadHandler.contentType = formData.headers["Content-Type"];
            return r;
        }
        public static UnityWebRequest Post(string uri, string postData)
        {
            // The string is sent as plain UTF-8 bytes in this stub, unlike Unity, whose
            // Post(string, string) URL-encodes it first, so a body with spaces or braces reaches
            // the server in a different form.
            UnityWebRequest r = new UnityWebRequest(uri, "POST", new DownloadHandlerBuffer(), new UploadHandlerRaw(Encoding.UTF8.GetBytes(postData)));
            r.uploadHandler.contentType = "application/x-www-form-urlencoded";
            return r;
        }

        public string url { get; set; }
        public string method { get; set; } = "GET";
        public int timeout { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public UploadHandler uploadHandler { get; set; }

        public void SetRequestHeader(string name, string value) { m_Headers[name] = value; }

        public bool isDone { get { return m_Completed; } }
        public bool isNetworkError { get { return isDone && m_Job.m_Error != null; } }
        public bool isError { get { return isNetworkError; } }
        public long responseCode { get { return isDone ? m_Job.m_Code : -1; } }
        public string error
        {
            // With no transport error and a status of 400 or more, the text uses the .NET
            // HttpStatusCode member name, so 404 gives "HTTP/1.1 404 NotFound" where Unity shows
            // "Not Found"; a code outside that enum shows only its number.
            get { return !isDone ? null : m_Job.m_Error ?? (m_Job.m_Code >= 400 ? "HTTP/1.1 " + m_Job.m_Code + " " + (System.Net.HttpStatusCode)m_Job.m_Code : null); }
        }

        public AsyncOperation Send() { return SendWebRequest(); }
        public AsyncOperation SendWebRequest()
        {
            if (m_Job != null) throw new InvalidOperationException("UnityWebRequest has already been sent");
            m_Job = new HttpJob(url, method, uploadHandler?.data, uploadHandler?.contentType, m_Headers, timeout);
            AsyncOperation op = new AsyncOperation();
            // The operation completes on the main thread, at the first frame after the response.
            EngineLoop.AddPoll(() =>
            {
                if (!m_Job.done) return false;
                if (downloadHandler != null) downloadHandler.m_Data = m_Job.m_Body;
                m_Completed = true;
                op.Complete();
                return true;
            });
            return op;
        }

        public void Abort() { m_Job?.Abort(); }
        public void Dispose() { if (m_Job != null && !m_Job.done) m_Job.Abort(); }
    }

    public abstract class DownloadHandler : IDisposable
    {
        internal byte[] m_Data;
        public byte[] data { get { return m_Data; } }
        public string text { get { return m_Data == null ? null : Encoding.UTF8.GetString(m_Data); } }
        public bool isDone { get { return m_Data != null; } }
        public void Dispose() { }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler { }

    public abstract class UploadHandler : IDisposable
    {
        internal byte[] m_Data;
        public byte[] data { get { return m_Data; } }
        public string contentType { get; set; }
        public void Dispose() { }
    }

    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { m_Data = data; }
    }
}
