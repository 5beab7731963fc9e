/*
 * A local HTTP server for the ad client tests. It listens on a free loopback port, and a
 * background loop records each POST's form under its trimmed path. For "get_game_settings" it
 * answers with the Settings text; for any other path it answers with the bytes in Files, or a 404
 * when no file is found. Silent records requests but leaves them unanswered, so the client sees a
 * timeout. Posted reads the recorded forms under the same lock the loop uses.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Web;

namespace Game.Tests.Ads
{
    /// <summary>The ad server on 127.0.0.1: answers the settings request, serves files and records every post.</summary>
    sealed class AdServer : IDisposable
    {
        readonly HttpListener m_listener = new HttpListener();
        /// <summary>
        /// Written by the Serve loop on a pool thread and read by the test thread, so each access
        /// locks it.
        /// </summary>
        readonly List<(string path, NameValueCollection form)> m_posts = new List<(string, NameValueCollection)>();
        public readonly string Url = "http://127.0.0.1:" + FreePort() + "/";
        public readonly Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>();
        public string Settings = "{}";
        /// <summary>Takes requests but never answers.</summary>
        public bool Silent;

        /// <summary>A URL on this machine where nothing listens.</summary>
        public static string ClosedUrl => "http://127.0.0.1:" + FreePort() + "/";

        public AdServer()
        {
            m_listener.Prefixes.Add(Url);
            m_listener.Start();
            Task.Run(Serve);
        }

        /// <summary>
        /// Binds port 0 so the OS picks an unused port, reads that port, then releases it for the
        /// HttpListener.
        /// </summary>
        static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        async Task Serve()
        {
            while (true)
            {
                HttpListenerContext c;
                // GetContextAsync throws once Dispose closes the listener, and that ends the loop.
                try { c = await m_listener.GetContextAsync(); } catch { return; }
                // Slashes are trimmed so a request for "/ad1.png" matches the Files key "ad1.png".
                string path = c.Request.Url.AbsolutePath.Trim('/');
                if (c.Request.HttpMethod == "POST")
                {
                    var form = HttpUtility.ParseQueryString(new StreamReader(c.Request.InputStream).ReadToEnd());
                    lock (m_posts) m_posts.Add((path, form));
                }
                // In Silent mode the response is never closed, so the client waits until its own
                // timeout.
                if (Silent) continue;
                byte[] body = path == "get_game_settings" ? Encoding.UTF8.GetBytes(Settings) : Files.GetValueOrDefault(path, Array.Empty<byte>());
                // A POST always gets 200 even with an empty body; a GET with no settings or file
                // behind it gets 404.
                c.Response.StatusCode = body.Length > 0 || c.Request.HttpMethod == "POST" ? 200 : 404;
                c.Response.OutputStream.Write(body);
                c.Response.Close();
            }
        }

        public List<NameValueCollection> Posted(string path)
        {
            lock (m_posts) return m_posts.Where(p => p.path == path).Select(p => p.form).ToList();
        }

        public void Dispose() => m_listener.Close();
    }
}
