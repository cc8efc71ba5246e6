// Stand-in for UnityEngine.Networking's UnityWebRequest and its handlers: real HTTP through HttpClient, host names mapped to this machine by VB_HOST_MAP.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using StandIn;

namespace UnityEngine.Networking
{
    public class UploadHandler { public byte[] data { get; protected set; } }
    public class UploadHandlerRaw : UploadHandler { public UploadHandlerRaw(byte[] data) { this.data = data; } }

    public class DownloadHandler
    {
        volatile byte[] received;
        public byte[] data { get { return received; } internal set { received = value; } }
        public string text { get { byte[] d = received; return d == null ? "" : Encoding.UTF8.GetString(d); } }
    }
    public class DownloadHandlerBuffer : DownloadHandler { }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        readonly UnityWebRequest request;
        internal UnityWebRequestAsyncOperation(UnityWebRequest request) { this.request = request; }
        public override bool isDone { get { return request.done; } }
    }

    public class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }

        static readonly HttpClient client = new HttpClient(new SocketsHttpHandler { UseProxy = false }) { Timeout = Timeout.InfiniteTimeSpan };
        readonly List<KeyValuePair<string, string>> headers = new List<KeyValuePair<string, string>>();
        readonly CancellationTokenSource abort = new CancellationTokenSource();
        internal volatile bool done;
        volatile bool sent;

        public string url, method;
        public int timeout;    // 초; 0이면 제한 없음
        public UploadHandler uploadHandler;
        public DownloadHandler downloadHandler;
        public Result result { get; private set; }
        public string error { get; private set; }
        public long responseCode { get; private set; }

        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }

        public void SetRequestHeader(string name, string value) { headers.Add(new KeyValuePair<string, string>(name, value)); }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (sent) throw new InvalidOperationException("UnityWebRequest has already been sent");
            sent = true;
            Host.TrackWebRequest(Send());
            return new UnityWebRequestAsyncOperation(this);
        }

        // 결과 필드를 다 채운 뒤 done을 켠다 (done은 volatile: 메인 스레드가 보고 이어간다)
        async Task Send()
        {
            CancellationTokenSource cts = CancellationTokenSource.CreateLinkedTokenSource(abort.Token);
            if (timeout > 0) cts.CancelAfter(TimeSpan.FromSeconds(timeout));
            try
            {
                var req = new HttpRequestMessage(new HttpMethod(method ?? "GET"), MapHost(new Uri(url)));
                if (uploadHandler != null && uploadHandler.data != null) req.Content = new ByteArrayContent(uploadHandler.data);
                foreach (var h in headers)
                    if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value) && req.Content != null) req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                using (HttpResponseMessage resp = await client.SendAsync(req, cts.Token).ConfigureAwait(false))
                {
                    byte[] body = await resp.Content.ReadAsByteArrayAsync(cts.Token).ConfigureAwait(false);
                    responseCode = (long)resp.StatusCode;
                    if (downloadHandler != null) downloadHandler.data = body;
                    if (responseCode >= 400) { error = "HTTP/1.1 " + responseCode + " " + resp.ReasonPhrase; result = Result.ProtocolError; }
                    else result = Result.Success;
                }
            }
            catch (OperationCanceledException) { error = abort.IsCancellationRequested ? "Request aborted" : "Request timeout"; result = Result.ConnectionError; }
            catch (HttpRequestException e)
            {
                error = e.HttpRequestError == HttpRequestError.NameResolutionError ? "Cannot resolve destination host" : "Cannot connect to destination host";
                result = Result.ConnectionError;
            }
            catch (UriFormatException) { error = "Malformed URL"; result = Result.ConnectionError; }
            catch (Exception e) { error = e.Message; result = Result.ConnectionError; }
            finally { cts.Dispose(); done = true; }
        }

        // VB_HOST_MAP="license.example=127.0.0.1:5077,other.host=127.0.0.1:6000": 그 이름으로 가는 요청은 이 컴퓨터로, 평문 http로
        internal static Uri MapHost(Uri uri)
        {
            string map = Environment.GetEnvironmentVariable("VB_HOST_MAP");
            if (string.IsNullOrEmpty(map)) return uri;
            foreach (string entry in map.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
            {
                int eq = entry.IndexOf('=');
                if (eq <= 0 || !string.Equals(entry.Substring(0, eq).Trim(), uri.Host, StringComparison.OrdinalIgnoreCase)) continue;
                string target = entry.Substring(eq + 1).Trim();
                var b = new UriBuilder(uri) { Scheme = "http", Port = 80, Host = target };
                // Unity has no such redirection. For a request to a mapped host, the scheme
                // becomes http and the path and query are kept. For example, the target host:5077
                // gives host and port 5077. A target without a port, or one ending in a bracket,
                // keeps port 80. The first entry whose name matches the request's host wins.
                int colon = target.LastIndexOf(':');
                int port;
                if (colon > 0 && !target.EndsWith("]") && int.TryParse(target.Substring(colon + 1), out port)) { b.Host = target.Substring(0, colon); b.Port = port; }
                return b.Uri;
            }
            return uri;
        }

        // 끝나기 전에 버리면 요청을 멈춘다
        public void Dispose() { if (sent && !done) abort.Cancel(); }
    }
}

namespace StandIn
{
    using System.Threading.Tasks;

    public static partial class Host
    {
        static readonly List<Task> webRequests = new List<Task>();

        internal static void TrackWebRequest(Task t)
        {
            lock (webRequests) { webRequests.RemoveAll(x => x.IsCompleted); webRequests.Add(t); }
        }

        // 보낸 웹 요청이 모두 끝날 때까지 실제 시간으로 기다린다 (Step은 시간을 흉내낼 뿐 네트워크를 기다리지 않는다); 다 끝났으면 true
        public static bool WaitWebRequests(float seconds = 10f)
        {
            Task[] pending;
            lock (webRequests) pending = webRequests.ToArray();
            return Task.WaitAll(pending, TimeSpan.FromSeconds(seconds));
        }
    }
}
