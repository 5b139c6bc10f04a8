// Stand-in for Unity's UnityWebRequest and its handlers: http(s) URLs go through System.Net.Http, anything else is read as a local file.
// A request started in one frame is seen done from the next frame on (the main loop waits for it then), so runs repeat.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = System.Threading.Timeout.InfiniteTimeSpan };
        readonly Dictionary<string, string> headers = new Dictionary<string, string>();
        Task<(long code, byte[] body, string error, string reason)> task;
        int sentFrame;
        bool done;

        public string url { get; set; }
        public string method { get; set; } = "GET";
        public int timeout { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public bool isNetworkError { get; private set; }
        public bool isHttpError => !isNetworkError && responseCode >= 400;

        public UnityWebRequest() { }
        public UnityWebRequest(string url) { this.url = url; }
        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }

        public void SetRequestHeader(string name, string value) => headers[name] = value;

        public bool isDone
        {
            get
            {
                if (done || task == null) return done;
                if (Time.frameCount <= sentFrame) return false;
                var (code, body, err, reason) = task.GetAwaiter().GetResult();
                responseCode = code;
                isNetworkError = err != null;
                error = err ?? (code >= 400 ? "HTTP/1.1 " + code + " " + reason : null);
                downloadHandler?.Receive(body ?? new byte[0], url);
                done = true;
                return true;
            }
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (task != null) throw new InvalidOperationException("UnityWebRequest has already been sent; its field cannot be altered");
            sentFrame = Time.frameCount;
            byte[] upload = uploadHandler?.data;
            Uri uri;
            if (Uri.TryCreate(url, UriKind.Absolute, out uri) && (uri.Scheme == "http" || uri.Scheme == "https")) task = Send(uri, upload);
            else task = Task.FromResult(ReadFile(uri != null && uri.IsFile ? uri.LocalPath : url));
            return new UnityWebRequestAsyncOperation(this);
        }

        static (long, byte[], string, string) ReadFile(string path)
        {
            try { return (200, File.ReadAllBytes(path), null, null); }
            catch (Exception) { return (0, null, "Cannot connect to destination host", null); }
        }

        async Task<(long, byte[], string, string)> Send(Uri uri, byte[] upload)
        {
            using (CancellationTokenSource cts = timeout > 0 ? new CancellationTokenSource(TimeSpan.FromSeconds(timeout)) : new CancellationTokenSource())
            using (HttpRequestMessage msg = new HttpRequestMessage(new HttpMethod(method), uri))
            {
                // The body goes out without uploadHandler.contentType, which this stub never
                // reads; Unity sends it as Content-Type when no such header was set.
                if (upload != null) msg.Content = new ByteArrayContent(upload);
                foreach (KeyValuePair<string, string> h in headers)
                {
                    if (!msg.Headers.TryAddWithoutValidation(h.Key, h.Value) && msg.Content != null)
                    {
                        msg.Content.Headers.Remove(h.Key);
                        msg.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    }
                }
                try
                {
                    using (HttpResponseMessage res = await client.SendAsync(msg, cts.Token).ConfigureAwait(false))
                        return ((long)res.StatusCode, await res.Content.ReadAsByteArrayAsync().ConfigureAwait(false), null, res.ReasonPhrase);
                }
                catch (OperationCanceledException) { return (0, null, "Request timeout", null); }
                catch (HttpRequestException e) when (e.InnerException is System.Net.Sockets.SocketException se && se.SocketErrorCode == System.Net.Sockets.SocketError.HostNotFound)
                {
                    return (0, null, "Cannot resolve destination host", null);
                }
                catch (HttpRequestException) { return (0, null, "Cannot connect to destination host", null); }
            }
        }

        /// <summary>
        /// Does nothing in this stub; Unity's Dispose frees the request and, by default, its
        /// handlers.
        /// </summary>
        public void Dispose() { }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; }

        internal UnityWebRequestAsyncOperation(UnityWebRequest request) { webRequest = request; }

        public override bool isDone => webRequest.isDone;
    }

    public class UploadHandler : IDisposable
    {
        public byte[] data { get; protected set; }
        public string contentType { get; set; }
        public void Dispose() { }
    }

    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { this.data = data; }
    }

    public class DownloadHandler : IDisposable
    {
        public byte[] data { get; private set; }
        public string text => data == null ? null : Encoding.UTF8.GetString(data);

        internal virtual void Receive(byte[] body, string url) { data = body; }

        public void Dispose() { }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler { }

    public sealed class DownloadHandlerTexture : DownloadHandler
    {
        public Texture2D texture { get; private set; }

        public DownloadHandlerTexture() { }
        /// <summary>
        /// The readable flag is ignored here, while Unity uses it to decide whether the texture's
        /// pixels stay readable.
        /// </summary>
        public DownloadHandlerTexture(bool readable) { }

        internal override void Receive(byte[] body, string url)
        {
            base.Receive(body, url);
            texture = Texture2D.FromImage(Path.GetFileNameWithoutExtension(url ?? ""), body);
        }
    }
}
