// Stand-in for Unity's UnityWebRequest: the request really goes over HTTP and finishes inside
// SendWebRequest, so a completed handler added afterwards runs at once, as Unity does for an
// operation that is already done.
using System;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public class AsyncOperation
    {
        public event Action<AsyncOperation> completed
        {
            add { value(this); }
            // Removing a handler does nothing in this stub, whereas Unity detaches it.
            remove { }
        }
    }
}

namespace UnityEngine.Networking
{
    public class UnityWebRequest
    {
        static readonly HttpClient s_client = new HttpClient();
        HttpRequestMessage m_request;

        public string url => m_request.RequestUri.ToString();
        public string error { get; private set; }
        public DownloadHandler downloadHandler { get; set; }

        public static UnityWebRequest Get(string url)
        {
            return new UnityWebRequest { m_request = new HttpRequestMessage(HttpMethod.Get, url), downloadHandler = new DownloadHandler() };
        }

        public static UnityWebRequest Post(string url, string postData, string contentType)
        {
            UnityWebRequest www = Get(url);
            www.m_request.Method = HttpMethod.Post;
            www.m_request.Content = new StringContent(postData, Encoding.UTF8, contentType);
            return www;
        }

        /// <summary>
        /// This stub blocks until the reply arrives, unlike Unity, whose SendWebRequest returns at
        /// once and finishes later.
        /// </summary>
        public AsyncOperation SendWebRequest()
        {
            try
            {
                using HttpResponseMessage response = s_client.Send(m_request);
                if (!response.IsSuccessStatusCode)
                {
                    error = "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
                }
                downloadHandler.data = response.Content.ReadAsByteArrayAsync().Result;
            }
            catch (HttpRequestException e)
            {
                error = e.Message;
            }
            return new AsyncOperation();
        }
    }

    public static class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri)
        {
            UnityWebRequest www = UnityWebRequest.Get(uri);
            www.downloadHandler = new DownloadHandlerTexture { m_name = Path.GetFileName(new Uri(uri).AbsolutePath) };
            return www;
        }
    }

    public class DownloadHandler
    {
        public byte[] data { get; internal set; }
        public string text => data == null ? null : Encoding.UTF8.GetString(data);
    }

    public class DownloadHandlerTexture : DownloadHandler
    {
        internal string m_name;

        /// <summary>
        /// This stub gives an empty texture named after the URL's file and does not decode the
        /// downloaded bytes as Unity does.
        /// </summary>
        public Texture2D texture => data == null ? null : new Texture2D { name = m_name };
    }
}
