// Stands in for the application server that the REST server forwards commands to (the [AppServer] Url of
// stubs/InterActionCore/InterActionCore.data). It runs no commands of its own: it takes each posted command
// form (command, account, parameters), keeps a count of the commands each account sent, and answers with a
// methodResponse naming the command, with one result row per parameter it was given.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using System.Linq;
using System.Xml.Linq;

namespace AppServer
{
    public static class AppServerStandIn
    {
        private static readonly Dictionary<string, int> s_CommandsByAccount = new Dictionary<string, int>();

        /// <summary>The form fields AppServerCommand sends for every command; the others are its parameters.</summary>
        private static readonly string[] s_CommandFields = { "command", "account", "clientAccountId", "application", "authenticationMode" };

        /// <summary>Listens on the prefix (http://127.0.0.1:port/path/) until the listener is stopped.</summary>
        public static HttpListener Start(string prefix)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = listener.GetContext(); } catch (HttpListenerException) { return; } catch (ObjectDisposedException) { return; }
                    using (var reader = new StreamReader(context.Request.InputStream))
                    {
                        byte[] reply = Encoding.UTF8.GetBytes(Answer(HttpUtility.ParseQueryString(reader.ReadToEnd())).ToString());
                        context.Response.ContentType = "text/xml";
                        context.Response.OutputStream.Write(reply, 0, reply.Length);
                        context.Response.Close();
                    }
                }
            }) { IsBackground = true }.Start();
            return listener;
        }

        private static XElement Answer(NameValueCollection form)
        {
            var watch = Stopwatch.StartNew();
            string command = form["command"], account = form["account"] ?? string.Empty;
            int count;
            lock (s_CommandsByAccount)
            {
                s_CommandsByAccount.TryGetValue(account, out count);
                s_CommandsByAccount[account] = ++count;
            }
            var results = new XElement("results");
            foreach (string name in form.AllKeys)
            {
                if (Array.IndexOf(s_CommandFields, name) < 0)
                {
                    results.Add(new XElement("result", new XAttribute("name", name), new XAttribute("value", form[name])));
                }
            }
            int rows = results.Elements().Count();
            results.Add(new XAttribute("resultCode", 0), new XAttribute("resultText", account + " command " + count),
                new XAttribute("resultCount", rows), new XAttribute("totalResultCount", rows));
            return new XElement("methodResponse", new XAttribute("methodname", command ?? string.Empty), new XAttribute("errorCode", 0),
                new XAttribute("errorText", string.Empty), new XAttribute("processingTime", watch.Elapsed.ToString()), results);
        }

        public static void Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:8090/IAAppServer/";
            Start(prefix);
            Console.WriteLine("Application server stand-in on " + prefix + "; Enter stops it.");
            Console.ReadLine();
        }
    }
}
