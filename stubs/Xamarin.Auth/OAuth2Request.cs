// Stand-in for Xamarin.Auth's OAuth2Request and Response: an HTTP request made on behalf of a signed-in
// account, its access token sent as the access_token query parameter.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace Xamarin.Auth
{
    public class OAuth2Request
    {
        private static readonly HttpClient _client = new HttpClient();

        public OAuth2Request(string method, Uri url, IDictionary<string, string> parameters, Account account)
        {
            Method = method;
            Url = url;
            Parameters = parameters == null ? new Dictionary<string, string>() : new Dictionary<string, string>(parameters);
            Account = account;
        }

        public string Method { get; }

        public Uri Url { get; }

        public Dictionary<string, string> Parameters { get; }

        public Account Account { get; }

        // GET, HEAD and DELETE carry the parameters in the query string; other methods send them as a form.
        public async Task<Response> GetResponseAsync()
        {
            var method = new HttpMethod(string.IsNullOrEmpty(Method) ? "GET" : Method.ToUpperInvariant());
            bool inQuery = method == HttpMethod.Get || method == HttpMethod.Head || method == HttpMethod.Delete;

            var query = new List<KeyValuePair<string, string>>();
            if (inQuery)
            {
                query.AddRange(Parameters);
            }
            string accessToken;
            // An account without an access_token property just sends no token here, whereas
            // Xamarin.Auth's OAuth2Request throws an ArgumentException for such an account.
            if (Account != null && Account.Properties.TryGetValue("access_token", out accessToken))
            {
                query.Add(new KeyValuePair<string, string>("access_token", accessToken));
            }

            using (var request = new HttpRequestMessage(method, AppendQuery(Url, query)))
            {
                if (!inQuery)
                {
                    request.Content = new FormUrlEncodedContent(Parameters);
                }
                using (var response = await _client.SendAsync(request).ConfigureAwait(false))
                {
                    string text = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    return new Response(response.StatusCode, response.RequestMessage.RequestUri, text);
                }
            }
        }

        private static Uri AppendQuery(Uri url, List<KeyValuePair<string, string>> query)
        {
            if (query.Count == 0)
            {
                return url;
            }
            var builder = new StringBuilder(url.Query.TrimStart('?'));
            foreach (var pair in query)
            {
                if (builder.Length > 0)
                {
                    builder.Append('&');
                }
                builder.Append(Uri.EscapeDataString(pair.Key)).Append('=').Append(Uri.EscapeDataString(pair.Value ?? string.Empty));
            }
            return new UriBuilder(url) { Query = builder.ToString() }.Uri;
        }
    }

    public class Response
    {
        private readonly string _text;

        public Response(HttpStatusCode statusCode, Uri responseUri, string text)
        {
            StatusCode = statusCode;
            ResponseUri = responseUri;
            _text = text;
        }

        public HttpStatusCode StatusCode { get; }

        public Uri ResponseUri { get; }

        public string GetResponseText()
        {
            return _text;
        }
    }
}
