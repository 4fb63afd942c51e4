// Stand-in for the Unity 4 engine's WWW and WWWForm (a real HTTP POST, through the standard proxy
// setting), and for AndroidJavaObject, which records and logs each call instead of reaching Java.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        readonly StringBuilder fields = new StringBuilder();

        public void AddField(string fieldName, string value)
        {
            if (fields.Length > 0) fields.Append('&');
            fields.Append(WebUtility.UrlEncode(fieldName)).Append('=').Append(WebUtility.UrlEncode(value ?? ""));
        }

        public byte[] data { get { return Encoding.UTF8.GetBytes(fields.ToString()); } }
    }

    /// <summary>A coroutine that yields it holds the frame until the answer has come.</summary>
    public class WWW
    {
        readonly Task<string> request;

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            request = Post(url, postData, headers);
        }

        static async Task<string> Post(string url, byte[] postData, Dictionary<string, string> headers)
        {
            using (HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) })
            {
                ByteArrayContent content = new ByteArrayContent(postData);
                foreach (KeyValuePair<string, string> h in headers) content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                HttpResponseMessage response = await client.PostAsync(url, content);
                return await response.Content.ReadAsStringAsync();
            }
        }

        /// <summary>Holds the frame until the answer or the failure has come.</summary>
        internal bool Wait()
        {
            try { request.Wait(); } catch (AggregateException) { }
            return true;
        }

        public string text { get { return request.IsCompletedSuccessfully ? request.Result : ""; } }
    }

    public class AndroidJavaObject
    {
        /// <summary>Every call made, as "Class.Method(arguments)".</summary>
        public static readonly List<string> calls = new List<string>();
        readonly string className;

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public void CallStatic(string methodName, params object[] args)
        {
            string call = className + "." + methodName + "(" + string.Join(", ", args) + ")";
            calls.Add(call);
            Debug.Log("AndroidJavaObject: " + call);
        }
    }
}
