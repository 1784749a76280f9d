// Stands in for Microsoft Graph (v1.0) as the add-in calls it: a loopback HTTP server that keeps each
// object posted under its path (me/contacts, me/contactFolders/{id}/contacts, me/events,
// me/todo/lists/Tasks/tasks, users, ...) and answers reads from what it holds: an object by its id, or a
// collection as {"value": [...]}, narrowed by $filter (contains(field, 'text') joined by and/or) and
// $select. Calls without the bearer token it was given are refused with 401; sign-in is not rebuilt.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace GraphApi
{
    public class GraphApiServer : IDisposable
    {
        private readonly string token;
        private readonly HttpListener listener = new HttpListener();
        private readonly Dictionary<string, List<JObject>> collections = new Dictionary<string, List<JObject>>();

        /// <summary>The address it answers on, ending in "/v1.0/".</summary>
        public string BaseUrl { get; }

        /// <param name="baseUrl">A loopback address such as http://127.0.0.1:47651/v1.0/.</param>
        public GraphApiServer(string baseUrl, string acceptedToken)
        {
            token = acceptedToken;
            BaseUrl = baseUrl;
            listener.Prefixes.Add(BaseUrl);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); } catch { return; }
                try { Answer(context); } catch { context.Response.StatusCode = 500; }
                context.Response.Close();
            }
        }

        private void Answer(HttpListenerContext context)
        {
            var request = context.Request;
            if (request.Headers["Authorization"] != "Bearer " + token)
            {
                Write(context, 401, new JObject { ["error"] = new JObject { ["code"] = "InvalidAuthenticationToken" } });
                return;
            }
            string path = request.Url.AbsolutePath.Substring(new Uri(BaseUrl).AbsolutePath.Length).Trim('/').ToLowerInvariant();
            lock (collections)
            {
                // Only POST writes here. Every other method, PATCH and DELETE included, is
                // answered as a read and leaves the object unchanged, whereas Graph would update
                // or delete it.
                if (request.HttpMethod == "POST")
                {
                    var item = JObject.Parse(new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd());
                    if (item["id"] == null) item["id"] = Guid.NewGuid().ToString("N");
                    // Any path gets a collection on its first POST, where Graph rejects unknown
                    // resources with an error.
                    Items(path).Add(item);
                    Write(context, 201, item);
                    return;
                }
                // An id that is not held falls through to the collection read below, usually
                // giving 200 with an empty value array, where Graph answers 404.
                int slash = path.LastIndexOf('/');
                var found = slash > 0 ? Items(path.Substring(0, slash)).FirstOrDefault(i => string.Equals((string)i["id"], path.Substring(slash + 1), StringComparison.OrdinalIgnoreCase)) : null;
                if (found != null)
                {
                    Write(context, 200, found);
                    return;
                }
                var query = request.Url.Query.TrimStart('?').Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(p => p.Split(new[] { '=' }, 2)).ToDictionary(p => Uri.UnescapeDataString(p[0]), p => p.Length > 1 ? Uri.UnescapeDataString(p[1].Replace('+', ' ')) : "");
                query.TryGetValue("$filter", out var filter);
                query.TryGetValue("$select", out var select);
                var selected = Items(path).Where(i => Matches(i, filter)).Select(i => Select(i, select));
                // No @odata.context or @odata.nextLink is added, so everything that matches comes
                // back in one page, unlike Graph.
                Write(context, 200, new JObject { ["value"] = new JArray(selected) });
            }
        }

        private List<JObject> Items(string path)
        {
            if (!collections.TryGetValue(path, out var items)) collections[path] = items = new List<JObject>();
            return items;
        }

        /// <summary>"and" binds before "or", as in OData; each term is contains(field, 'text'), case-insensitive.</summary>
        private static bool Matches(JObject item, string filter)
        {
            if (string.IsNullOrWhiteSpace(filter)) return true;
            return Regex.Split(filter, " or ").Any(any => Regex.Split(any, " and ").All(term =>
            {
                var m = Regex.Match(term.Trim(), @"^contains\((\w+),\s*'((?:[^']|'')*)'\)$");
                if (!m.Success) throw new ArgumentException("Unsupported filter: " + term);
                var value = (string)item[m.Groups[1].Value] ?? "";
                return value.IndexOf(m.Groups[2].Value.Replace("''", "'"), StringComparison.OrdinalIgnoreCase) >= 0;
            }));
        }

        private static JObject Select(JObject item, string select)
        {
            if (string.IsNullOrWhiteSpace(select)) return item;
            var fields = new HashSet<string>(select.Split(',').Select(f => f.Trim()), StringComparer.OrdinalIgnoreCase) { "id" };
            return new JObject(item.Properties().Where(p => fields.Contains(p.Name)));
        }

        private static void Write(HttpListenerContext context, int status, JToken body)
        {
            var bytes = Encoding.UTF8.GetBytes(body.ToString());
            context.Response.StatusCode = status;
            context.Response.KeepAlive = false;
            context.Response.ContentType = "application/json";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        }

        public void Dispose() => listener.Close();
    }
}
