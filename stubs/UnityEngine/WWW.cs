// Stand-in for Unity's WWW and WWWForm: a real HTTP POST of the form, each through its own HttpClient (HttpClient.DefaultProxy, so http_proxy is honoured).
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        readonly Task m_task;
        string m_text = "", m_error;

        public WWW(string url, WWWForm form) { m_task = Run(url, form); }

        async Task Run(string url, WWWForm form)
        {
            // A client per request reads HttpClient.DefaultProxy as it stands now (from http_proxy unless set).
            try
            {
                using (HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) })
                using (HttpResponseMessage r = await client.PostAsync(url, new FormUrlEncodedContent(form.m_fields)).ConfigureAwait(false))
                {
                    string body = await r.Content.ReadAsStringAsync().ConfigureAwait(false);
                    if (r.IsSuccessStatusCode) m_text = body;
                    else m_error = (int)r.StatusCode + " " + r.ReasonPhrase;
                }
            }
            catch (Exception e) { m_error = e.InnerException?.Message ?? e.Message; }
        }

        // Answers once the request has ended: the frame that first asks waits for it (bounded by the client's
        // timeout), so a run does not depend on how fast frames go.
        public bool isDone { get { m_task.Wait(); return true; } }
        public string text { get { return isDone ? m_text : ""; } }
        public string error { get { return isDone ? m_error : null; } }
        public void Dispose() { }
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> m_fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { m_fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
    }
}
