// Stand-in for Chilkat.HttpRequest: the method, path, form parameters and headers of a request for Http.SynchronousRequest
using System.Collections.Generic;
using System.Text;
using System.Net;

namespace Chilkat
{
    public class HttpRequest : System.IDisposable
    {
        internal string Method = "GET";
        internal List<KeyValuePair<string, string>> Params = new List<KeyValuePair<string, string>>();
        internal List<KeyValuePair<string, string>> Headers = new List<KeyValuePair<string, string>>();

        public string Path { get; set; }

        public HttpRequest()
        {
            Path = "/";
        }

        public void UsePost()
        {
            Method = "POST";
        }

        public void AddParam(string name, string value)
        {
            Params.Add(new KeyValuePair<string, string>(name, value));
        }

        public void AddHeader(string name, string value)
        {
            Headers.Add(new KeyValuePair<string, string>(name, value));
        }

        public void Dispose()
        {
            Params.Clear();
            Headers.Clear();
        }

        internal string FormData()
        {
            var sb = new StringBuilder();
            foreach (var p in Params)
            {
                if (sb.Length > 0)
                    sb.Append('&');
                sb.Append(WebUtility.UrlEncode(p.Key)).Append('=').Append(WebUtility.UrlEncode(p.Value));
            }
            return sb.ToString();
        }
    }
}
