// Stand-in for Unity's UnityWebRequest and UnityWebRequestAsyncOperation: real HTTP through System.Net.Http.
// SendWebRequest starts the request at once; the operation completes on the first frame (Update) after the
// response has arrived. The setting GAME_HOST_MAP ("host=addr:port" or "host:port=addr:port", several
// separated by ',' or ';') sends requests for a host that the code names to an address on this machine;
// by default nothing is mapped.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
    }

    public class UnityWebRequest : IDisposable
    {
        public const string kHttpVerbGET = "GET";
        public const string kHttpVerbPOST = "POST";

        static readonly HttpClient s_Client = new HttpClient(new HttpClientHandler { UseProxy = false })
        {
            Timeout = System.Threading.Timeout.InfiniteTimeSpan
        };
        static readonly List<UnityWebRequest> s_InFlight = new List<UnityWebRequest>();
        static RequestPump s_Pump;

        readonly Dictionary<string, string> m_Headers = new Dictionary<string, string>();
        Task<Response> m_Task;
        UnityWebRequestAsyncOperation m_Operation;

        public string url { get; set; }
        public string method { get; set; }
        /// <summary>Seconds before the request is given up; 0 leaves it to the client's own limit (100 s).</summary>
        public int timeout { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public bool isDone { get; private set; }
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get { return isDone && !isNetworkError && responseCode >= 400; } }

        public UnityWebRequest(string url, string method)
        {
            this.url = url;
            this.method = method;
        }

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest(uri, kHttpVerbGET) { downloadHandler = new DownloadHandler() };
        }

        /// <summary>Posts the fields as an application/x-www-form-urlencoded body.</summary>
        public static UnityWebRequest Post(string uri, Dictionary<string, string> formFields)
        {
            var body = new StringBuilder();
            foreach (KeyValuePair<string, string> field in formFields)
            {
                if (body.Length > 0) body.Append('&');
                body.Append(WebUtility.UrlEncode(field.Key)).Append('=').Append(WebUtility.UrlEncode(field.Value ?? ""));
            }
            return new UnityWebRequest(uri, kHttpVerbPOST)
            {
                uploadHandler = new UploadHandler(Encoding.UTF8.GetBytes(body.ToString())) { contentType = "application/x-www-form-urlencoded" },
                downloadHandler = new DownloadHandler()
            };
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (m_Operation != null) return m_Operation;
            m_Operation = new UnityWebRequestAsyncOperation();
            m_Task = Send();
            lock (s_InFlight) s_InFlight.Add(this);
            if (s_Pump == null)
            {
                var go = new GameObject("UnityWebRequest");
                s_Pump = go.AddComponent<RequestPump>();
                Object.DontDestroyOnLoad(go);
            }
            return m_Operation;
        }

        /// <summary>
        /// Does nothing here: a request that has been sent keeps running and still completes on a
        /// later frame. Unity's Dispose releases the request's resources.
        /// </summary>
        public void Dispose()
        {
        }

        sealed class Response
        {
            public long Code;
            public byte[] Data;
            public string Error;
            public bool NetworkError;
        }

        async Task<Response> Send()
        {
            var response = new Response();
            try
            {
                var message = new HttpRequestMessage(new HttpMethod(method), MapHost(url));
                if (uploadHandler != null && uploadHandler.data != null)
                {
                    message.Content = new ByteArrayContent(uploadHandler.data);
                    if (!string.IsNullOrEmpty(uploadHandler.contentType))
                        message.Content.Headers.TryAddWithoutValidation("Content-Type", uploadHandler.contentType);
                }
                foreach (KeyValuePair<string, string> header in m_Headers)
                {
                    if (!message.Headers.TryAddWithoutValidation(header.Key, header.Value) && message.Content != null)
                    {
                        message.Content.Headers.Remove(header.Key);
                        message.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
                    }
                }
                // A timeout of 0 still cuts the request off after 100 seconds here, whereas Unity
                // applies no timeout at 0. The cancellation is caught as "Request timeout".
                using (var cancel = new CancellationTokenSource(TimeSpan.FromSeconds(timeout > 0 ? timeout : 100)))
                using (HttpResponseMessage reply = await s_Client.SendAsync(message, cancel.Token).ConfigureAwait(false))
                {
                    response.Code = (long)reply.StatusCode;
                    response.Data = await reply.Content.ReadAsByteArrayAsync(cancel.Token).ConfigureAwait(false);
                    if (response.Code >= 400) response.Error = "HTTP/1.1 " + response.Code + " " + reply.ReasonPhrase;
                }
            }
            catch (OperationCanceledException)
            {
                response.NetworkError = true;
                response.Error = "Request timeout";
            }
            catch (Exception e)
            {
                response.NetworkError = true;
                // The text is .NET's exception message, taken from the inner exception when there
                // is one. It is not Unity's own wording for network failures.
                response.Error = e.InnerException != null ? e.InnerException.Message : e.Message;
            }
            return response;
        }

        /// <summary>The url with its host (and port) replaced as GAME_HOST_MAP says; unchanged when not mapped.</summary>
        internal static string MapHost(string url)
        {
            string map = Environment.GetEnvironmentVariable("GAME_HOST_MAP");
            Uri uri;
            if (string.IsNullOrEmpty(map) || !Uri.TryCreate(url, UriKind.Absolute, out uri)) return url;
            foreach (string entry in map.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = entry.IndexOf('=');
                if (eq <= 0) continue;
                string from = entry.Substring(0, eq).Trim();
                string to = entry.Substring(eq + 1).Trim();
                string fromHost = from;
                int fromPort = -1;
                int colon = from.LastIndexOf(':');
                if (colon > 0 && int.TryParse(from.Substring(colon + 1), out fromPort)) fromHost = from.Substring(0, colon);
                else fromPort = -1;
                if (!string.Equals(fromHost, uri.Host, StringComparison.OrdinalIgnoreCase)) continue;
                if (fromPort >= 0 && fromPort != uri.Port) continue;
                var builder = new UriBuilder(uri);
                int toColon = to.LastIndexOf(':');
                int toPort;
                if (toColon > 0 && int.TryParse(to.Substring(toColon + 1), out toPort))
                {
                    builder.Host = to.Substring(0, toColon);
                    builder.Port = toPort;
                }
                else
                {
                    builder.Host = to;
                }
                return builder.Uri.ToString();
            }
            return url;
        }

        /// <summary>On the main thread: hands finished responses to their requests and completes the operations.</summary>
        internal static void CompleteArrived()
        {
            UnityWebRequest[] requests;
            lock (s_InFlight) requests = s_InFlight.ToArray();
            foreach (UnityWebRequest request in requests)
            {
                if (!request.m_Task.IsCompleted) continue;
                lock (s_InFlight) s_InFlight.Remove(request);
                Response response = request.m_Task.Result;
                request.responseCode = response.Code;
                request.error = response.Error;
                request.isNetworkError = response.NetworkError;
                if (request.downloadHandler != null) request.downloadHandler.data = response.Data ?? new byte[0];
                request.isDone = true;
                request.m_Operation.isDone = true;
            }
        }

        sealed class RequestPump : MonoBehaviour
        {
            void Update()
            {
                CompleteArrived();
            }
        }
    }
}
