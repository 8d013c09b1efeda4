// Stand-in for the Unity engine's WWW and WWWForm: a real HTTP POST of the form, finished before the
// constructor returns so that frames stay deterministic. With the phone's network off (stubs/Android)
// or the server unreachable, `error` is set and `text` is empty.
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value ?? string.Empty));
        }
    }

    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        public string text { get; private set; }
        public string error { get; private set; }
        public bool isDone { get; private set; }

        public WWW(string url, WWWForm form)
        {
            text = string.Empty;
            try
            {
                if (!com.mogoomobile.Common.CommonUtil.isNetworkConnected())
                    throw new HttpRequestException("no network");
                using (var content = new FormUrlEncodedContent(form.fields))
                using (HttpResponseMessage response = client.PostAsync(url, content).GetAwaiter().GetResult())
                {
                    text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                    if (!response.IsSuccessStatusCode)
                        error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
            isDone = true;
        }

        // The request ended in the constructor: nothing is left to release.
        public void Dispose()
        {
        }
    }
}
