/*
 * Serves a minimal HTTP endpoint on a loopback port for the add-in tests. The constructor picks a
 * free port, writes the URL to the registry value the add-in reads its web API address from, and
 * starts a background thread that answers one request per connection. Each request is parsed by
 * hand, and its method name is the last path segment. Its body, hit count and query are recorded,
 * and the reply comes from Answers or is a 404. Tests steer it through Answers, DropNext and
 * Stop/Start, and WebApiCollection makes every class in the "WebApi" collection share one
 * instance.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Microsoft.Win32;
using Xunit;

namespace AddIn.Tests
{
    /// <summary>
    /// The test's own web API on 127.0.0.1: answers GET api/WebApi/{Method} from Answers (a body
    /// "base64:..." as its bytes), drops
    /// the connection DropNext times first, counts requests per method; Stop takes it down.
    /// The installer's settings (WebApiUrl) point the add-in at it.
    /// </summary>
    public class WebApiServer : IDisposable
    {
        public const string SettingsKey = @"HKEY_CURRENT_USER\Software\Velviren\SoldeTo";
        public readonly string Url;
        /// <summary>
        /// Keyed by method name; each function receives the query string (with its leading "?", or
        /// empty) and returns the status and body.
        /// </summary>
        public readonly ConcurrentDictionary<string, Func<string, (int, string)>> Answers = new ConcurrentDictionary<string, Func<string, (int, string)>>();
        /// <summary>
        /// Counted before the DropNext check, so dropped requests are counted too.
        /// </summary>
        public readonly ConcurrentDictionary<string, int> Hits = new ConcurrentDictionary<string, int>();
        public readonly ConcurrentQueue<string> Queries = new ConcurrentQueue<string>();
        /// <summary>The last body posted to each method (as Latin-1 text).</summary>
        public readonly ConcurrentDictionary<string, string> Posted = new ConcurrentDictionary<string, string>();
        /// <summary>
        /// Number of coming requests to close without any reply; each one dropped lowers it by one.
        /// </summary>
        public int DropNext;
        private TcpListener listener;

        public WebApiServer()
        {
            // Binding port 0 lets the OS choose a free port; the probe is stopped at once so Start
            // can bind that same port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Registry.SetValue(SettingsKey, "WebApiUrl", Url);
            Answers["DownloadTranslations"] = q => (200, "{\"1\":{\"1\":\"Document vierge\",\"2\":\"  \"}}");
            Start();
        }

        public void Start()
        {
            listener = new TcpListener(IPAddress.Loopback, new Uri(Url).Port);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start(listener);
        }

        public void Stop() => listener.Stop();

        private void Serve(object state)
        {
            // The listener comes in as the thread's argument rather than from the field, so after
            // Stop and Start the old thread ends with its own stopped listener.
            var l = (TcpListener)state;
            while (true)
            {
                TcpClient client;
                // Stop makes the blocked accept throw, which ends this thread.
                try { client = l.AcceptTcpClient(); } catch { return; }
                using (client)
                {
                    var stream = client.GetStream();
                    var head = new StringBuilder();
                    // Reads one byte at a time until the blank line that ends the headers, or
                    // until the client closes the stream.
                    while (!head.ToString().EndsWith("\r\n\r\n")) { int b = stream.ReadByte(); if (b < 0) break; head.Append((char)b); }
                    // A request line such as "GET /api/WebApi/DownloadTranslations?x=1 HTTP/1.1"
                    // has the path and query as its second word, resolved here against Url.
                    var target = new Uri(new Uri(Url), head.ToString().Split(' ')[1]);
                    // For that example the method is DownloadTranslations.
                    var method = target.AbsolutePath.Split('/').Last();
                    // The 15 characters skipped are "Content-Length:"; with no such header
                    // FirstOrDefault gives 0 and no body is read.
                    int length = head.ToString().Split('\n').Where(l => l.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase)).Select(l => int.Parse(l.Substring(15).Trim())).FirstOrDefault();
                    var posted = new byte[length];
                    for (int read = 0, n; read < length && (n = stream.Read(posted, read, length - read)) > 0; read += n) { }
                    // Code page 28591 maps each byte to one character, so every posted byte
                    // survives as text.
                    Posted[method] = Encoding.GetEncoding(28591).GetString(posted);
                    Hits.AddOrUpdate(method, 1, (k, v) => v + 1);
                    Queries.Enqueue(method + target.Query);
                    // Continuing inside the using disposes the client, so the caller sees the
                    // connection closed with no response.
                    if (DropNext > 0) { DropNext--; continue; }
                    var (status, body) = Answers.TryGetValue(method, out var answer) ? answer(target.Query) : (404, "");
                    // "base64:" is 7 characters; a body with that prefix is sent as its decoded
                    // bytes, any other as UTF-8.
                    var bytes = body.StartsWith("base64:") ? Convert.FromBase64String(body.Substring(7)) : Encoding.UTF8.GetBytes(body);
                    var header = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + " X\r\nContent-Type: application/json\r\nContent-Length: " + bytes.Length + "\r\nConnection: close\r\n\r\n");
                    stream.Write(header, 0, header.Length);
                    stream.Write(bytes, 0, bytes.Length);
                }
            }
        }

        public void Dispose() => Stop();

        /// <summary>Empties the add-in's cache of company settings, so its next read asks this server.</summary>
        public static void ForgetCompanySettings() =>
            ((System.Collections.IDictionary)typeof(SoldeTo.Util.SettingsManager).GetField("companySettings", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null)).Clear();
    }

    /// <summary>
    /// xUnit builds one WebApiServer for all classes in the "WebApi" collection and disposes it,
    /// stopping the listener, after the last of them.
    /// </summary>
    [CollectionDefinition("WebApi")]
    public class WebApiCollection : ICollectionFixture<WebApiServer> { }
}
