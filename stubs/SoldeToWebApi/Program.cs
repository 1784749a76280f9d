// Stands in for the add-in's web API (api/WebApi/*) and for the licence server behind its sign-in.
// A loopback HTTP server holding authors, companies, users, templates, translations, help items and
// uploaded templates in memory. Every licence key and sign-in is refused.
// Usage: SoldeToWebApi.exe <port> [data.json]
using System;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SoldeToWebApi
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 1 || !int.TryParse(args[0], out int port))
            {
                Console.Error.WriteLine("usage: SoldeToWebApi <port> [data.json]");
                return 2;
            }
            var store = new Store(args.Length > 1 ? JObject.Parse(File.ReadAllText(args[1])) : new JObject());
            var api = new WebApi(store);
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("SoldeToWebApi listening on http://127.0.0.1:" + port + "/");
            while (true)
            {
                var context = listener.GetContext();
                try
                {
                    Handle(api, context);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex);
                    try { context.Response.StatusCode = 500; context.Response.Close(); } catch { }
                }
            }
        }

        static void Handle(WebApi api, HttpListenerContext context)
        {
            var request = context.Request;
            string path = request.Url.AbsolutePath.Trim('/');
            const string prefix = "api/WebApi/";
            byte[] body;
            using (var ms = new MemoryStream())
            {
                request.InputStream.CopyTo(ms);
                body = ms.ToArray();
            }
            Reply reply = path.StartsWith(prefix, StringComparison.OrdinalIgnoreCase)
                ? api.Call(path.Substring(prefix.Length), request.QueryString, body)
                : new Reply(404, "unknown path");
            Console.WriteLine(request.HttpMethod + " " + request.Url.PathAndQuery + " -> " + reply.Status);
            var response = context.Response;
            response.StatusCode = reply.Status;
            byte[] bytes;
            if (reply.Body is byte[] raw)
            {
                response.ContentType = "application/octet-stream";
                bytes = raw;
            }
            else
            {
                response.ContentType = "application/json; charset=utf-8";
                bytes = Encoding.UTF8.GetBytes(reply.Body is string s && reply.Status != 200 ? s : JsonConvert.SerializeObject(reply.Body));
            }
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }
    }

    public class Reply
    {
        public int Status;
        public object Body;
        public Reply(int status, object body) { Status = status; Body = body; }
    }
}
