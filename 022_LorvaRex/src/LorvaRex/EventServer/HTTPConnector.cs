using System;
using System.IO;
using System.Net;
using System.Text;

namespace LorvaRex.EventServer
{
    /// <summary>
    /// The HTTP methods the web API client uses.
    /// </summary>
    public enum Method
    {
        Get,
        Post,
        Put,
        Delete
    }

    /// <summary>
    /// A successful answer of the web API: its status and its body as text.
    /// </summary>
    public class HTTPResponse
    {
        public HTTPResponse(HttpStatusCode statusCode, string body)
        {
            StatusCode = statusCode;
            Body = body;
        }

        public HttpStatusCode StatusCode { get; private set; }

        public string Body { get; private set; }
    }

    /// <summary>
    /// Sends one request to the web API with the user's session id in the SessionHeader header.
    /// An error status comes back as the WebException of HttpWebRequest, whose Response carries it.
    /// </summary>
    public static class HTTPConnector
    {
        public const string SessionHeader = "X-Session-Id";
        private const int TimeoutInMilliseconds = 60 * 1000;

        public static HTTPResponse Request(Method method, string sessionId, string contentType, Uri uri, byte[] requestBody)
        {
            var request = (HttpWebRequest)WebRequest.Create(uri);
            request.Method = method.ToString().ToUpperInvariant();
            request.Timeout = TimeoutInMilliseconds;
            request.Accept = "application/json";
            if (sessionId != null)
                request.Headers[SessionHeader] = sessionId;
            if (requestBody != null)
            {
                request.ContentType = contentType ?? "application/json; charset=utf-8";
                request.ContentLength = requestBody.Length;
                using (Stream body = request.GetRequestStream())
                    body.Write(requestBody, 0, requestBody.Length);
            }
            using (var response = (HttpWebResponse)request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return new HTTPResponse(response.StatusCode, reader.ReadToEnd());
            }
        }
    }
}
