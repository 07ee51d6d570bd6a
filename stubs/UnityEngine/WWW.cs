// Stand-in for the Unity engine's WWW: a real HTTP GET through .NET's HttpClient, which honours
// the http_proxy setting.
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW
    {
        /// <summary>
        /// A ten-second timeout applies here; Unity's WWW sets none of its own.
        /// </summary>
        private static readonly HttpClient s_client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        private Task m_task;
        private string m_text;
        private string m_error;

        public WWW(string url)
        {
            m_task = Get(url);
        }

        public bool isDone
        {
            get { return m_task.IsCompleted; }
        }

        public string text
        {
            get { return m_text; }
        }

        /// <summary>
        /// Null on success.
        /// </summary>
        public string error
        {
            get { return m_error; }
        }

        public static string EscapeURL(string s)
        {
            return WebUtility.UrlEncode(s);
        }

        internal void Wait()
        {
            m_task.Wait();
        }

        private async Task Get(string url)
        {
            try
            {
                using (HttpResponseMessage response = await s_client.GetAsync(url))
                {
                    m_text = await response.Content.ReadAsStringAsync();
                    if (!response.IsSuccessStatusCode)
                        m_error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                m_error = e.Message;
            }
        }
    }
}
