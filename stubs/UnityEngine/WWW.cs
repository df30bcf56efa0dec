// Stand-in for Unity's WWW: a real HTTP GET, sent through the proxy that WWW_PROXY names (the game's server
// stand-in). Without WWW_PROXY there is no network and every request ends with an error.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW
    {
        static readonly Dictionary<string, HttpClient> clients = new Dictionary<string, HttpClient>();
        readonly string url;
        volatile bool done;

        // Requests still on their way: the tests let the frames wait for them.
        internal static int pending;

        internal static string Proxy { get { return Environment.GetEnvironmentVariable("WWW_PROXY"); } }

        public WWW(string url)
        {
            this.url = url;
            if (string.IsNullOrEmpty(Proxy))
            {
                error = "Cannot resolve destination host";
                done = true;
                return;
            }
            Interlocked.Increment(ref pending);
            _ = Fetch(Client(Proxy));
        }

        public string error { get; private set; }
        public byte[] bytes { get; private set; } = new byte[0];
        public bool isDone { get { return done; } }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
        /// <summary>
        /// No pixels are decoded: the texture takes only a PNG's width and height from its header,
        /// and other bytes give 8 by 8, where Unity decodes PNG and JPG data.
        /// </summary>
        public Texture2D texture { get { return new Texture2D(bytes, url); } }

        static HttpClient Client(string proxy)
        {
            lock (clients)
            {
                if (!clients.TryGetValue(proxy, out HttpClient client))
                {
                    client = new HttpClient(new HttpClientHandler { Proxy = new WebProxy(proxy), UseProxy = true }) { Timeout = TimeSpan.FromSeconds(15) };
                    clients[proxy] = client;
                }
                return client;
            }
        }

        async Task Fetch(HttpClient client)
        {
            try
            {
                HttpResponseMessage response = await client.GetAsync(url);
                bytes = await response.Content.ReadAsByteArrayAsync();
                if (!response.IsSuccessStatusCode)
                {
                    error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
            done = true;
            Interlocked.Decrement(ref pending);
        }
    }
}
