// Base of the stand-ins of the game's servers: an HTTP listener on loopback addresses that answers each request with the text of Answer.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;

namespace GameServer
{
    public abstract class LoopbackServer : IDisposable
    {
        readonly HttpListener _listener = new HttpListener();

        /// <summary>
        /// The answer to a request at path with body; null when nothing is served there.
        /// </summary>
        protected abstract string Answer(string path, string body);

        /// <summary>
        /// Starts serving each url, with or without its closing slash; called once the answers are ready.
        /// </summary>
        protected void Listen(params string[] urls)
        {
            foreach (string url in urls)
            {
                string prefix = url.EndsWith("/") ? url : url + "/";
                if (!_listener.Prefixes.Contains(prefix))
                {
                    _listener.Prefixes.Add(prefix);
                }
            }
            _listener.Start();
            Task.Run(Serve);
        }

        // One request at a time, so the answers need no locks.
        async Task Serve()
        {
            while (true)
            {
                HttpListenerContext ctx;
                try
                {
                    ctx = await _listener.GetContextAsync();
                }
                catch (Exception)
                {
                    // Disposed.
                    return;
                }
                string body;
                using (var reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                {
                    body = reader.ReadToEnd();
                }
                string answer;
                try
                {
                    answer = Answer(ctx.Request.Url.AbsolutePath, body);
                    ctx.Response.StatusCode = answer == null ? 404 : 200;
                }
                catch (Exception e)
                {
                    answer = e.Message;
                    ctx.Response.StatusCode = 500;
                }
                byte[] bytes = Encoding.UTF8.GetBytes(answer ?? string.Empty);
                ctx.Response.ContentType = "application/json";
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            }
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}
