using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using System.Text;

namespace WFExtended.Twitter.Security
{
    /// <summary>
    /// Adds the OAuth 1.0a Authorization header to each outgoing request. The signature covers the
    /// HTTP method, the base URL and the query parameters with the oauth_* ones; a request body is
    /// never signed, so the multipart body of SendTweetWithMedia is left out, as OAuth requires.
    /// </summary>
    public class OAuthMessageInspector : IClientMessageInspector
    {
        private readonly string _consumerKey;
        private readonly string _consumerSecret;
        private readonly string _accessToken;
        private readonly string _accessTokenSecret;

        public OAuthMessageInspector(string consumerKey, string consumerSecret, string accessToken, string accessTokenSecret)
        {
            _consumerKey = consumerKey;
            _consumerSecret = consumerSecret;
            _accessToken = accessToken;
            _accessTokenSecret = accessTokenSecret;
        }

        #region IClientMessageInspector

        public object BeforeSendRequest(ref Message request, IClientChannel channel)
        {
            HttpRequestMessageProperty httpRequest;
            object property;
            if (request.Properties.TryGetValue(HttpRequestMessageProperty.Name, out property))
            {
                httpRequest = (HttpRequestMessageProperty)property;
            }
            else
            {
                httpRequest = new HttpRequestMessageProperty();
                request.Properties.Add(HttpRequestMessageProperty.Name, httpRequest);
            }

            // The formatter has already bound the operation's UriTemplate, so To holds the final
            // address with its query.
            Uri uri = request.Headers.To ?? channel.RemoteAddress.Uri;

            httpRequest.Headers[HttpRequestHeader.Authorization] = GetAuthorizationHeader(httpRequest.Method, uri);

            return null;
        }

        public void AfterReceiveReply(ref Message reply, object correlationState)
        {
        }

        #endregion

        #region Signature

        /// <summary>
        /// Builds the value of the Authorization header for a request, with a fresh nonce and
        /// timestamp.
        /// </summary>
        public string GetAuthorizationHeader(string httpMethod, Uri uri)
        {
            var oauthParameters = new SortedDictionary<string, string>(StringComparer.Ordinal)
            {
                { "oauth_consumer_key", _consumerKey },
                { "oauth_nonce", Guid.NewGuid().ToString("N") },
                { "oauth_signature_method", "HMAC-SHA1" },
                { "oauth_timestamp", ((long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds).ToString(CultureInfo.InvariantCulture) },
                { "oauth_token", _accessToken },
                { "oauth_version", "1.0" }
            };

            var parameters = GetQueryParameters(uri).Concat(oauthParameters);
            oauthParameters.Add("oauth_signature", GetSignature(httpMethod, GetBaseUrl(uri), parameters, _consumerSecret, _accessTokenSecret));

            return "OAuth " + string.Join(", ", oauthParameters.Select(p => string.Format("{0}=\"{1}\"", PercentEncode(p.Key), PercentEncode(p.Value))));
        }

        /// <summary>
        /// Computes the HMAC-SHA1 signature of a request: the parameters (not encoded, oauth_*
        /// included, oauth_signature excluded) are percent-encoded, sorted and joined into the
        /// signature base string "METHOD&amp;baseUrl&amp;parameters", which is signed with
        /// "consumerSecret&amp;tokenSecret". The result is Base64, not yet percent-encoded.
        /// </summary>
        public static string GetSignature(string httpMethod, string baseUrl, IEnumerable<KeyValuePair<string, string>> parameters, string consumerSecret, string tokenSecret)
        {
            var normalized = parameters
                .Select(p => new KeyValuePair<string, string>(PercentEncode(p.Key), PercentEncode(p.Value)))
                .OrderBy(p => p.Key, StringComparer.Ordinal)
                .ThenBy(p => p.Value, StringComparer.Ordinal)
                .Select(p => p.Key + "=" + p.Value);

            string baseString = (httpMethod ?? "GET").ToUpperInvariant()
                + "&" + PercentEncode(baseUrl)
                + "&" + PercentEncode(string.Join("&", normalized));

            string key = PercentEncode(consumerSecret) + "&" + PercentEncode(tokenSecret);

            using (var hmac = new HMACSHA1(Encoding.ASCII.GetBytes(key)))
            {
                return Convert.ToBase64String(hmac.ComputeHash(Encoding.ASCII.GetBytes(baseString)));
            }
        }

        /// <summary>
        /// RFC 3986 percent-encoding of the UTF-8 bytes: only letters, digits and "-._~" stay as
        /// they are; a null value gives an empty string.
        /// </summary>
        public static string PercentEncode(string value)
        {
            if (string.IsNullOrEmpty(value))
                return string.Empty;

            var result = new StringBuilder();
            foreach (byte b in Encoding.UTF8.GetBytes(value))
            {
                if ((b >= 'A' && b <= 'Z') || (b >= 'a' && b <= 'z') || (b >= '0' && b <= '9') || b == '-' || b == '.' || b == '_' || b == '~')
                    result.Append((char)b);
                else
                    result.Append('%').Append(b.ToString("X2", CultureInfo.InvariantCulture));
            }
            return result.ToString();
        }

        /// <summary>
        /// scheme://host[:port]/path, with scheme and host in lower case and the default port left
        /// out.
        /// </summary>
        private static string GetBaseUrl(Uri uri)
        {
            string baseUrl = uri.Scheme.ToLowerInvariant() + "://" + uri.Host.ToLowerInvariant();
            if (!uri.IsDefaultPort)
                baseUrl += ":" + uri.Port.ToString(CultureInfo.InvariantCulture);
            return baseUrl + uri.AbsolutePath;
        }

        /// <summary>
        /// The decoded query parameters of the address, "+" read as a space as form decoding does.
        /// </summary>
        private static IEnumerable<KeyValuePair<string, string>> GetQueryParameters(Uri uri)
        {
            string query = uri.Query.TrimStart('?');
            foreach (string pair in query.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int index = pair.IndexOf('=');
                string name = index < 0 ? pair : pair.Substring(0, index);
                string value = index < 0 ? string.Empty : pair.Substring(index + 1);
                yield return new KeyValuePair<string, string>(Decode(name), Decode(value));
            }
        }

        private static string Decode(string value)
        {
            return Uri.UnescapeDataString(value.Replace('+', ' '));
        }

        #endregion
    }
}
