// Stand-in of the Unity engine (not Unity): UnityWebRequest, a real HTTP GET; its answer is there on the next frame.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public byte[] data;
        public string text => data == null ? null : System.Text.Encoding.UTF8.GetString(data);
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal Task task;
        // the frame waits for the request, so its answer is there on the next frame
        public override bool isDone { get { task.Wait(); return true; } }
    }

    public class UnityWebRequest : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
        public string url;
        public DownloadHandler downloadHandler = new DownloadHandler();
        public bool isNetworkError, isHttpError;
        public string error;

        // the answer is held in managed memory: nothing native to release
        public void Dispose() { }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest { url = uri.Contains("://") ? uri : "http://" + uri };

        public UnityWebRequestAsyncOperation SendWebRequest() => new UnityWebRequestAsyncOperation { task = Task.Run(async () =>
        {
            try
            {
                var response = await client.GetAsync(url);
                downloadHandler.data = await response.Content.ReadAsByteArrayAsync();
                if (!response.IsSuccessStatusCode) { isHttpError = true; error = "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase; }
            }
            catch (Exception e) { isNetworkError = true; error = e.InnerException?.Message ?? e.Message; }
        }) };
    }
}
