// Stand-in for Unity's networking, not Unity: UnityWebRequest, its handlers, UnityWebRequestTexture
// and WWW do real HTTP through System.Net.Http.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        internal static readonly HttpClient sClient = new HttpClient(new HttpClientHandler() { UseCookies = false });

        private readonly Dictionary<string, string> mHeaders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private Task mTask;

        public string url;
        public string method;
        public UploadHandler uploadHandler;
        public DownloadHandler downloadHandler;

        public long responseCode { get; private set; }
        public string error { get; private set; }
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get; private set; }
        public bool isDone => mTask != null && mTask.IsCompleted;

        public UnityWebRequest(string url, string method)
        {
            this.url = url;
            this.method = method;
        }

        public void SetRequestHeader(string name, string value)
        {
            mHeaders[name] = value;
        }

        public string GetRequestHeader(string name)
        {
            return mHeaders.TryGetValue(name, out string value) ? value : string.Empty;
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            // A second call here starts another send and replaces mTask, whereas Unity throws an
            // InvalidOperationException when a request that has already been sent is sent again.
            mTask = Send();
            return new UnityWebRequestAsyncOperation(() => isDone);
        }

        /// <summary>Lets go of the handlers, whose native memory Unity frees here.</summary>
        public void Dispose()
        {
            uploadHandler = null;
            downloadHandler = null;
        }

        private async Task Send()
        {
            try
            {
                var message = new HttpRequestMessage(new HttpMethod(method), url);
                if (uploadHandler != null)
                {
                    message.Content = new ByteArrayContent(uploadHandler.data);
                    message.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(uploadHandler.contentType);
                }
                foreach (var header in mHeaders.Where(x => !message.Headers.TryAddWithoutValidation(x.Key, x.Value)))
                {
                    message.Content?.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }
                using (HttpResponseMessage response = await sClient.SendAsync(message))
                {
                    responseCode = (long)response.StatusCode;
                    isHttpError = responseCode >= 400;
                    error = isHttpError ? "HTTP/1.1 " + responseCode + " " + response.ReasonPhrase : null;
                    downloadHandler?.Receive(await response.Content.ReadAsByteArrayAsync());
                }
            }
            catch (Exception e)
            {
                isNetworkError = true;
                error = e.Message;
            }
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequestAsyncOperation(Func<bool> isDone) : base(isDone)
        {
        }
    }

    public class UploadHandler
    {
        internal byte[] data;
        public string contentType = "application/octet-stream";
    }

    public class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data)
        {
            this.data = data;
        }
    }

    public class DownloadHandler
    {
        public byte[] data { get; private set; }

        public string text => data == null ? string.Empty : Encoding.UTF8.GetString(data);

        internal void Receive(byte[] bytes)
        {
            data = bytes;
        }
    }

    public class DownloadHandlerBuffer : DownloadHandler
    {
    }

    public class DownloadHandlerTexture : DownloadHandler
    {
        public static Texture2D GetContent(UnityWebRequest www)
        {
            var texture = new Texture2D(2, 2);
            // Only PNG data gives a texture here, because LoadImage reads nothing else; JPG data,
            // which Unity's texture handler also decodes, makes this return null.
            return texture.LoadImage(www.downloadHandler.data) ? texture : null;
        }
    }

    public static class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri)
        {
            return new UnityWebRequest(uri, "GET") { downloadHandler = new DownloadHandlerTexture() };
        }
    }
}

namespace UnityEngine
{
    /// <summary>A GET sent when it is made; its header lines are read as Unity's non-public responseHeadersString.</summary>
    public class WWW
    {
        private readonly Task<string> mHeaders;

        public WWW(string url)
        {
            mHeaders = Fetch(url);
        }

        private static async Task<string> Fetch(string url)
        {
            using (HttpResponseMessage response = await Networking.UnityWebRequest.sClient.GetAsync(url))
            {
                var lines = response.Headers.Concat(response.Content.Headers)
                    .SelectMany(x => x.Value.Select(v => x.Key + ": " + v));
                return "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase + "\r\n" + string.Join("\r\n", lines);
            }
        }

        private string responseHeadersString => mHeaders.Result;
    }
}
