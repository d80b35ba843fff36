// Stand-in for Unity's UnityEngine.WWW: a web request (GET, or POST with data) to yield on until it is done.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine.Networking;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly HttpJob m_Job;
        AssetBundle m_Bundle;

        public WWW(string url) : this(url, null, null) { }
        public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
        public WWW(string url, byte[] postData) : this(url, postData, null) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            string type = null;
            headers = headers == null ? null : new Dictionary<string, string>(headers);
            if (headers != null && headers.TryGetValue("Content-Type", out type)) headers.Remove("Content-Type");
            if (postData != null && type == null) type = "application/x-www-form-urlencoded";
            m_Job = new HttpJob(url, postData == null ? "GET" : "POST", postData, type, headers, 0);
        }

        // There is no download cache here: a plain download.
        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

        public string url { get; }
        public bool isDone { get { return m_Job.done; } }
        /// <summary>
        /// progress here is 0 until the job finishes and then 1, whereas Unity reports the fraction
        /// downloaded so far.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
        public override bool keepWaiting { get { return !isDone; } }
        public string error
        {
            get
            {
                if (!isDone) return null;
                if (m_Job.m_Error != null) return m_Job.m_Error;
                return m_Job.m_Code >= 400 ? m_Job.m_Code + " " + (System.Net.HttpStatusCode)m_Job.m_Code : null;
            }
        }
        public byte[] bytes { get { return isDone ? m_Job.m_Body : new byte[0]; } }
        public string text { get { return isDone ? Encoding.UTF8.GetString(m_Job.m_Body) : ""; } }
        public AssetBundle assetBundle { get { return m_Bundle ?? (m_Bundle = isDone ? AssetBundle.LoadFromMemory(bytes) : null); } }

        public void Dispose() { if (!isDone) m_Job.Abort(); }
    }
}
