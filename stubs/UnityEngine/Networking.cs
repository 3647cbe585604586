// A plain stand-in for the Unity engine's web requests: real HTTP through HttpClient, answered inside
// SendWebRequest. The setting GAME_SERVER (e.g. http://127.0.0.1:5080), when set, sends every request
// to that address with the request's own path and query.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }

        public void AddField(string fieldName, int i)
        {
            AddField(fieldName, i.ToString());
        }
    }
}

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(15) };
        readonly string url;
        readonly WWWForm form;

        UnityWebRequest(string url, WWWForm form)
        {
            this.url = url;
            this.form = form;
        }

        public bool isNetworkError { get; private set; }
        public bool isHttpError { get; private set; }
        public string error { get; private set; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, null);

        public static UnityWebRequest Post(string uri, WWWForm formData) => new UnityWebRequest(uri, formData);

        /// <summary>
        /// The request is sent and its whole response read before this returns, so the returned
        /// operation is already done; in Unity the request runs in the background and finishes on a
        /// later frame.
        /// </summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            try
            {
                using (HttpRequestMessage request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, Address(url)))
                {
                    if (form != null)
                    {
                        request.Content = new FormUrlEncodedContent(form.fields);
                    }
                    using (HttpResponseMessage response = client.Send(request))
                    {
                        downloadHandler.text = new StreamReader(response.Content.ReadAsStream()).ReadToEnd();
                        isHttpError = !response.IsSuccessStatusCode;
                        error = isHttpError ? "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase : null;
                    }
                }
            }
            catch (Exception e) when (e is HttpRequestException || e is OperationCanceledException)
            {
                isNetworkError = true;
                error = "Cannot connect to destination host";
            }
            return new UnityWebRequestAsyncOperation { isDone = true };
        }

        static Uri Address(string url)
        {
            Uri uri = new Uri(url.Contains("://") ? url : "http://" + url);
            string server = Environment.GetEnvironmentVariable("GAME_SERVER");
            return string.IsNullOrEmpty(server) ? uri : new Uri(new Uri(server), uri.PathAndQuery);
        }

        /// <summary>
        /// Does nothing, unlike Unity, where Dispose frees the request's native resources.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
    }

    public class DownloadHandler
    {
        public string text { get; internal set; }
    }
}
