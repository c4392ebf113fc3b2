using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Text.Json;

namespace Honeywell.CPOpen.Tool.ICS.Core.Sync.ClientAdapter
{
    /// <summary>
    /// The HTTP exchange of the sync adapters: sync DTOs as JSON, one header that authorises the call. A refused
    /// call throws HttpRequestException, with the status code when the server answered.
    /// </summary>
    internal static class SyncHttp
    {
        private static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromMinutes(2) };

        /// <summary>
        /// Sends the body (none when null) and reads the answer as TResult.
        /// </summary>
        public static TResult Send<TResult>(HttpMethod method, string url, string header, string headerValue, object body)
        {
            using (var stream = SendForStream(method, url, header, headerValue, body))
            {
                return JsonSerializer.Deserialize<TResult>(stream);
            }
        }

        /// <summary>
        /// Reads the answer to a GET as bytes.
        /// </summary>
        public static byte[] GetBytes(string url, string header, string headerValue)
        {
            using (var stream = SendForStream(HttpMethod.Get, url, header, headerValue, null))
            using (var bytes = new MemoryStream())
            {
                stream.CopyTo(bytes);
                return bytes.ToArray();
            }
        }

        private static Stream SendForStream(HttpMethod method, string url, string header, string headerValue, object body)
        {
            var request = new HttpRequestMessage(method, url);
            request.Headers.TryAddWithoutValidation(header, headerValue);
            if (body != null)
            {
                request.Content = new StringContent(JsonSerializer.Serialize(body), Encoding.UTF8, "application/json");
            }

            var response = Client.Send(request);
            response.EnsureSuccessStatusCode();
            return response.Content.ReadAsStream();
        }
    }
}
