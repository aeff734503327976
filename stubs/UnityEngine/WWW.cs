// Stand-in for UnityEngine.WWW and WWWForm: real HTTP through HttpClient, polled by the
// coroutines that wait on it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient client = new HttpClient();

        readonly Task request;
        byte[] body;

        /// <summary>
        /// A GET request.
        /// </summary>
        public WWW(string url)
            : this(url, null)
        {
        }

        /// <summary>
        /// A POST of the form's fields, URL-encoded; a null form makes a GET.
        /// </summary>
        public WWW(string url, WWWForm form)
        {
            this.url = url;
            responseHeaders = new Dictionary<string, string>();
            request = Send(form);
        }

        async Task Send(WWWForm form)
        {
            try
            {
                HttpResponseMessage response = form == null
                    ? await client.GetAsync(url)
                    : await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
                Dictionary<string, string> headers = new Dictionary<string, string>();
                headers["STATUS"] = "HTTP/" + response.Version + " " + (int)response.StatusCode + " " + response.ReasonPhrase;
                foreach (var header in response.Headers.Concat(response.Content.Headers))
                    headers[header.Key.ToUpperInvariant()] = string.Join(", ", header.Value);
                body = await response.Content.ReadAsByteArrayAsync();
                responseHeaders = headers;
                if (!response.IsSuccessStatusCode)
                    error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                error = e.InnerException != null ? e.InnerException.Message : e.Message;
            }
        }

        public string url { get; private set; }
        public string error { get; private set; }
        public Dictionary<string, string> responseHeaders { get; private set; }

        public bool isDone
        {
            get { return request.IsCompleted; }
        }

        public float progress
        {
            // Progress jumps straight from 0 to 1 in this stub, while Unity's WWW reports the
            // fraction downloaded so far.
            get { return isDone ? 1f : 0f; }
        }

        public byte[] bytes
        {
            get { return isDone && body != null ? body : new byte[0]; }
        }

        public string text
        {
            get { return System.Text.Encoding.UTF8.GetString(bytes); }
        }

        public override bool keepWaiting
        {
            get { return !isDone; }
        }

        public static string EscapeURL(string s)
        {
            return Uri.EscapeDataString(s);
        }

        /// <summary>
        /// This body is empty in this stub, so an unfinished request keeps running, while Unity's
        /// WWW aborts it and releases its resources when disposed.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
