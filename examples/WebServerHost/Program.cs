// Does IIS's part for 009: opens the services its .svc files would name, each through the project's own
// RestServiceFactory, on base addresses under http://127.0.0.1:<port>/.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.Threading;
using System.Web;
using System.Web.Hosting;
using ZalsaRen.InterAction.API.WebServer;

namespace WebServerHost
{
    public class Program
    {
        /// <summary>Relative path of each .svc (as the 006 client calls them) and the service class it names.</summary>
        public static readonly string[,] Services =
        {
            { "CRMService.svc", "ZalsaRen.InterAction.API.WebServer.CRMService" },
            { "ReservedCRMService.svc", "ZalsaRen.InterAction.API.WebServer.ReservedCRMService" },
            { "ProjectService.svc", "ZalsaRen.InterAction.API.WebServer.ProjectService" },
            { "SystemService.svc", "ZalsaRen.InterAction.API.WebServer.SystemService" },
            { "Authentication/ConnectionService.svc", "ZalsaRen.InterAction.API.WebServer.Authentication.ConnectionService" },
            { "UnauthenticatedService.svc", "ZalsaRen.InterAction.API.WebServer.UnauthenticatedService" },
            { "ConfigurationService.svc", "ZalsaRen.InterAction.API.WebServer.ConfigurationService" },
            { "AnalysisService.svc", "ZalsaRen.InterAction.API.WebServer.AnalysisService" },
            { "IAAppServerService.svc", "ZalsaRen.InterAction.API.WebServer.IAAppServerService" },
        };

        /// <summary>The factory as IIS uses it; Mono lacks CreateServiceHost(string, Uri[]), so the type goes in directly.</summary>
        private class HostFactory : RestServiceFactory
        {
            public ServiceHost Create(Type serviceType, Uri address)
            {
                return CreateServiceHost(serviceType, new[] { address });
            }
        }

        /// <summary>Runs in the ASP.NET application domain: one page request through System.Web's own runtime.</summary>
        public class StatusPages : MarshalByRefObject
        {
            private class PageRequest : SimpleWorkerRequest
            {
                public readonly ManualResetEvent Done = new ManualResetEvent(false);
                public int Status = 200;

                private readonly Uri m_Url;

                public PageRequest(Uri url, string page, TextWriter output) : base(page, url.Query.TrimStart('?'), output)
                {
                    m_Url = url;
                }

                public override string GetServerName()
                {
                    return m_Url.Host;
                }

                public override int GetLocalPort()
                {
                    return m_Url.Port;
                }

                public override void SendStatus(int statusCode, string statusDescription)
                {
                    Status = statusCode;
                }

                public override void EndOfRequest()
                {
                    base.EndOfRequest();
                    Done.Set();
                }
            }

            public int Process(Uri url, string page, out string body)
            {
                var output = new StringWriter();
                var request = new PageRequest(url, page, output);
                HttpRuntime.ProcessRequest(request);
                request.Done.WaitOne();
                body = output.ToString();
                return request.Status;
            }

            public override object InitializeLifetimeService()
            {
                return null;
            }
        }

        /// <summary>Serves the .aspx pages beside this program on <paramref name="baseUrl"/> (the REST services keep their own paths).</summary>
        public static HttpListener ServePages(string baseUrl)
        {
            // the site is this program's folder; as in IIS, System.Web loads the site's assemblies (and the core data beside them) from its bin folder
            string site = AppDomain.CurrentDomain.BaseDirectory;
            string bin = Directory.CreateDirectory(Path.Combine(site, "bin")).FullName;
            foreach (string file in Directory.GetFiles(site).Where(file => !file.EndsWith(".aspx")))
            {
                File.Copy(file, Path.Combine(bin, Path.GetFileName(file)), true);
            }
            // the application's virtual directory is the path of the base address, as the services' is
            string virtualDirectory = new Uri(baseUrl).AbsolutePath;
            var pages = (StatusPages)ApplicationHost.CreateApplicationHost(typeof(StatusPages), virtualDirectory.TrimEnd('/'), site);
            var listener = new HttpListener();
            // the same wildcard host as the service endpoints, so both share the port's listener
            listener.Prefixes.Add(baseUrl.Replace("127.0.0.1", "*"));
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try
                    {
                        context = listener.GetContext();
                    }
                    catch (HttpListenerException)
                    {
                        return;
                    }
                    ThreadPool.QueueUserWorkItem(state =>
                    {
                        string body;
                        string page = context.Request.Url.AbsolutePath.Substring(Math.Min(virtualDirectory.Length, context.Request.Url.AbsolutePath.Length));
                        context.Response.StatusCode = pages.Process(context.Request.Url, page, out body);
                        context.Response.ContentType = "text/html; charset=utf-8";
                        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(body);
                        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                        context.Response.Close();
                    });
                }
            }) { IsBackground = true }.Start();
            return listener;
        }

        /// <summary>Opens every service the build holds under <paramref name="baseUrl"/>; names the ones it lacks.</summary>
        public static List<ServiceHost> Start(string baseUrl, Action<string> print)
        {
            var hosts = new List<ServiceHost>();
            var factory = new HostFactory();
            for (int i = 0; i < Services.GetLength(0); i++)
            {
                Type type = typeof(RestServiceFactory).Assembly.GetType(Services[i, 1]);
                if (type == null)
                {
                    print("not built: " + Services[i, 1]);
                    continue;
                }
                ServiceHost host = factory.Create(type, new Uri(baseUrl.TrimEnd('/') + "/" + Services[i, 0]));
                host.Open();
                hosts.Add(host);
                foreach (var endpoint in host.Description.Endpoints)
                {
                    print(endpoint.Address.Uri + "  " + endpoint.Contract.Name);
                }
            }
            return hosts;
        }

        public static void Main(string[] args)
        {
            // the port and the virtual directory IIS would give the site
            string baseUrl = "http://127.0.0.1:" + (args.Length > 0 ? args[0] : "8080") + "/" + (args.Length > 1 ? args[1] + "/" : "IAServer/");
            List<ServiceHost> hosts = Start(baseUrl, Console.WriteLine);
            HttpListener pages = ServePages(baseUrl);
            Console.WriteLine(baseUrl + "SystemStatus.aspx, PerformanceLogs.aspx, PerformanceStatistics.aspx");
            Console.WriteLine(hosts.Count + " services open; press Enter to stop.");
            Console.ReadLine();
            foreach (var host in hosts)
            {
                host.Close();
            }
            pages.Stop();
        }
    }
}
