// Stand-in for the Unity engine's WWW and WWWForm: a real HTTP POST of the form's fields. The post
// is made when the WWW is created and waits for the answer, so the WWW is done when it is yielded.
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
    }

    public class WWW : CustomYieldInstruction
    {
        private static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
        public string text { get; } = string.Empty;
        public string error { get; }
        public bool isDone { get { return true; } }
        public override bool keepWaiting { get { return false; } }

        public WWW(string url, WWWForm form)
        {
            try
            {
                var answer = http.PostAsync(url, new FormUrlEncodedContent(form.fields)).GetAwaiter().GetResult();
                text = answer.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                if (!answer.IsSuccessStatusCode) error = (int)answer.StatusCode + " " + answer.ReasonPhrase;
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }
    }
}
