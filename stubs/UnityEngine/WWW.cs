// Stand-in for Unity's WWW: a real HTTP request (System.Net.Http) sent to EngineHost.WebHost with the path and
// query of the url the code gives, never to the host in that url; a coroutine waits on it until it is done.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        static readonly HttpClient client = new HttpClient();

        volatile bool done;
        string m_error;
        byte[] m_bytes;

        public WWW(string url) : this(url, null, null)
        {
        }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            Uri uri;
            string pathAndQuery = Uri.TryCreate(url, UriKind.Absolute, out uri) ? uri.PathAndQuery : "/" + url.TrimStart('/');
            var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, EngineHost.WebHost.TrimEnd('/') + pathAndQuery);
            if (postData != null)
            {
                request.Content = new ByteArrayContent(postData);
            }
            if (headers != null)
            {
                foreach (var pair in headers)
                {
                    if (!request.Headers.TryAddWithoutValidation(pair.Key, pair.Value) && request.Content != null)
                    {
                        request.Content.Headers.TryAddWithoutValidation(pair.Key, pair.Value);
                    }
                }
            }
            Task.Run(() => Send(request));
        }

        async Task Send(HttpRequestMessage request)
        {
            try
            {
                using (HttpResponseMessage response = await client.SendAsync(request))
                {
                    m_bytes = await response.Content.ReadAsByteArrayAsync();
                    if (!response.IsSuccessStatusCode)
                    {
                        m_error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                m_error = e.Message;
            }
            done = true;
        }

        public string error { get { return done ? m_error : null; } }

        public string text { get { return done && m_bytes != null ? Encoding.UTF8.GetString(m_bytes) : ""; } }

        public override bool keepWaiting { get { return !done; } }

        public static string EscapeURL(string s, Encoding e)
        {
            return System.Web.HttpUtility.UrlEncode(s, e);
        }
    }
}
