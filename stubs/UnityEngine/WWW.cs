// Stand-in for UnityEngine (not the real engine): WWW, a real HTTP GET with HttpClient (a file:// URL
// reads the file), done when constructed.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient s_Client = new HttpClient();

        public string url { get; private set; }
        public bool isDone { get; private set; }
        public string error { get; private set; }
        public byte[] bytes { get; private set; }
        // Header names in capitals, as Unity gives them, and "STATUS" with the status line.
        public Dictionary<string, string> responseHeaders { get; private set; }

        public float progress
        {
            get { return isDone ? 1f : 0f; }
        }

        public string text
        {
            get { return bytes == null ? "" : System.Text.Encoding.UTF8.GetString(bytes); }
        }

        // The size comes from the downloaded PNG; its pixels are blank (see Texture2D.LoadImage).
        public Texture2D texture
        {
            get
            {
                Texture2D tex = new Texture2D(2, 2);
                tex.LoadImage(bytes);
                return tex;
            }
        }

        public override bool keepWaiting
        {
            get { return !isDone; }
        }

        public WWW(string url)
        {
            this.url = url;
            responseHeaders = new Dictionary<string, string>();
            try
            {
                if (url.StartsWith("file://"))
                {
                    bytes = System.IO.File.ReadAllBytes(url.Substring(7));
                    isDone = true;
                    return;
                }
                using (HttpResponseMessage response = s_Client.Send(new HttpRequestMessage(HttpMethod.Get, url)))
                {
                    int code = (int)response.StatusCode;
                    responseHeaders["STATUS"] = "HTTP/" + response.Version + " " + code + " " + response.ReasonPhrase;
                    foreach (var header in response.Headers.Concat(response.Content.Headers))
                    {
                        responseHeaders[header.Key.ToUpperInvariant()] = string.Join(", ", header.Value);
                    }
                    bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                    if (code >= 400) error = code + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
            isDone = true;
        }

        public void Dispose()
        {
        }
    }
}
