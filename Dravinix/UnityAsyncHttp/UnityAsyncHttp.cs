/*
 * Runs HTTP requests through UnityWebRequest on Unity's main thread and exposes them as Tasks. A
 * hidden, persistent helper object created at startup runs a coroutine that drains a locked queue
 * of actions once per frame. ExecuteAsync posts the request creation to that queue, then reposts a
 * polling action each frame until the request finishes or the token is cancelled. It completes a
 * TaskCompletionSource with the status code and either the body or the error text. Code on other
 * threads reaches Unity only through Dispatcher.Post.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Networking;

namespace UnityAsyncHttp
{
    class DispatchHelper : MonoBehaviour
    {
        /// <summary>
        /// Runs automatically once the first scene has loaded; the object is hidden and kept with
        /// DontDestroyOnLoad so the coroutine survives scene changes.
        /// </summary>
        [RuntimeInitializeOnLoadMethod]
        static void OnRuntimeMethodLoad()
        {
            // 创建一个辅助GameObject用于处理Dispatcher
            var dispatchHelperGameObject = new GameObject("DispatchHelper(UnityAsyncHttp)", typeof(DispatchHelper))
            {
                // 防止辅助GameObject显示在Inspector窗口，并防止被意外删除
                hideFlags = HideFlags.HideAndDontSave
            };
            DontDestroyOnLoad(dispatchHelperGameObject);

            var dispatchHelper = dispatchHelperGameObject.GetComponent<DispatchHelper>();
            Dispatcher.GameObject = dispatchHelperGameObject;
            dispatchHelper.StartCoroutine(Dispatcher.DispatcherCoroutine());
        }
    }

    static class Dispatcher
    {
        /// <summary>
        /// 用于处理Dispatcher的辅助GameObject
        /// </summary>
        internal static GameObject GameObject { get; set; }
        static readonly Queue<Action> DispatchQueue = new Queue<Action>();
        static readonly ReaderWriterLockSlim DispatchQueueLock = new ReaderWriterLockSlim();

        internal static void Post(Action action)
        {
            // Dispatched actions run while the coroutine holds the write lock, and
            // ReaderWriterLockSlim is non-recursive by default, so a post made from inside an
            // action enqueues directly instead of entering the lock again.
            if (DispatchQueueLock.IsWriteLockHeld)
            {
                DispatchQueue.Enqueue(action);
            }
            else
            {
                DispatchQueueLock.EnterWriteLock();
                try
                {
                    DispatchQueue.Enqueue(action);
                }
                finally
                {
                    DispatchQueueLock.ExitWriteLock();
                }
            }
        }

        internal static IEnumerator DispatcherCoroutine()
        {
            yield return null;
            while (true)
            {
                DispatchQueueLock.EnterUpgradeableReadLock();
                try
                {
                    // Only the actions queued when this pass starts are run; actions they post
                    // wait for the next frame, so a poll that reposts itself runs once per frame
                    // instead of looping forever.
                    int count = DispatchQueue.Count;
                    if (count > 0)
                    {
                        DispatchQueueLock.EnterWriteLock();
                        try
                        {
                            for (; count > 0; count--)
                            {
                                try
                                {
                                    DispatchQueue.Dequeue()();
                                }
                                catch (Exception e)
                                {
                                    // An exception is logged and the remaining actions still run.
                                    Debug.LogException(e);
                                }
                            }
                        }
                        finally
                        {
                            DispatchQueueLock.ExitWriteLock();
                        }
                    }
                }
                finally
                {
                    DispatchQueueLock.ExitUpgradeableReadLock();
                }
                yield return null;
            }
        }
    }

    public static class HttpClient
    {
        /// <summary>
        /// 是否使用IL2CPP编译代码
        /// </summary>
        static readonly bool IsCompiledByIL2Cpp = AppDomain.CurrentDomain.FriendlyName.Equals("IL2CPP Root Domain");

        /// <summary>
        /// 显示HttpClient返回的日志
        /// </summary>
        public static bool ShowLog = false;

        /// <summary>
        /// 异步请求
        /// </summary>
        /// <param name="httpRequest"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public static Task<Tuple<HttpStatusCode, string>> ExecuteAsync(HttpRequest httpRequest,
            CancellationToken cancellationToken = new CancellationToken())
        {
            var tcs = new TaskCompletionSource<Tuple<HttpStatusCode, string>>();
            // Cancellation and completion both use Try methods, so whichever comes first sets the
            // task and later attempts are ignored.
            cancellationToken.Register(() => tcs.TrySetCanceled());
            Dispatcher.Post(() =>
            {
                WaitForWebRequest(
                    request: GenerateRequest(httpRequest),
                    action: request =>
                    {
                        if (cancellationToken.IsCancellationRequested)
                        {
                            if (!request.isDone)
                            {
                                request.Abort();
                            }
                            tcs.TrySetCanceled();
                        }
                        else if (request.isDone)
                        {
                            var statusCode = GetResponseStatusCode(request);
                            // Network and HTTP errors complete the task normally, with the error
                            // text as the string and no fault, so callers must check the status
                            // code.
                            if (request.isError)
                            {
                                if (ShowLog)
                                    Debug.Log("request isError : " + request.isError + "\n" + statusCode + " : " +
                                              request.error);
                                tcs.TrySetResult(new Tuple<HttpStatusCode, string>(statusCode, request.error));
                            }
                            else
                            {
                                if (ShowLog)
                                    Debug.Log("request result : " + statusCode + " : " + request.downloadHandler.text);
                                tcs.TrySetResult(new Tuple<HttpStatusCode, string>(statusCode,request.downloadHandler.text));
                            }
                        }
                    }
                );
            });
            return tcs.Task;
        }

        static HttpStatusCode GetResponseStatusCode(UnityWebRequest request)
        {
            // Codes missing from HttpStatusCode, such as 0 when no response arrived, become
            // BadRequest; 404 maps to NotFound.
            if (Enum.IsDefined(typeof(HttpStatusCode), (int) request.responseCode))
            {
                return (HttpStatusCode) (int) request.responseCode;
            }

            return HttpStatusCode.BadRequest;
        }

        static UnityWebRequest GenerateRequest(HttpRequest request)
        {
            var unityWebRequest = new UnityWebRequest()
            {
                method = request.Method,
                url = request.Uri,
                timeout = request.Timeout
            };

            if (request.Headers != null)
            {
                foreach (var header in request.Headers)
                {
                    unityWebRequest.SetRequestHeader(header.Key, header.Value);
                }
            }

            if (request.Data != null)
            {
                // ContentType is applied only when there is a body.
                unityWebRequest.uploadHandler =
                    new UploadHandlerRaw(request.Data) { contentType = request.ContentType };
            }

            unityWebRequest.downloadHandler = new DownloadHandlerBuffer();
            // Send starts the request at once, on the main thread, because GenerateRequest runs
            // inside a dispatched action.
            unityWebRequest.Send();
            return unityWebRequest;
        }

        static void WaitForWebRequest(UnityWebRequest request, Action<UnityWebRequest> action)
        {
            Dispatcher.Post(() =>
            {
                // isDone is read before the action runs; while it is false the poll is posted
                // again for the next frame, and once it is true the action has seen the finished
                // request and polling stops.
                var isDone = request.isDone;
                action(request);
                if (isDone) return;
                WaitForWebRequest(request, action);
            });
        }
    }

    public class HttpRequest
    {
        public string Uri { get; set; }
        public IList<KeyValuePair<string, string>> Headers { get; set; }
        /// <summary>
        /// The defaults are a form-urlencoded content type and a timeout of 30, which
        /// UnityWebRequest.timeout counts in seconds.
        /// </summary>
        public string ContentType = "application/x-www-form-urlencoded";
        public virtual byte[] Data { get; set; }
        public string Method { get; set; }
        public int Timeout = 30;
    }
}
