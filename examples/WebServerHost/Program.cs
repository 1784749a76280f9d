// Does IIS's part for 009: opens the services its .svc files would name, each through the project's own
// RestServiceFactory, on base addresses under http://127.0.0.1:<port>/.
using System;
using System.Collections.Generic;
using System.ServiceModel;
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
            string baseUrl = "http://127.0.0.1:" + (args.Length > 0 ? args[0] : "8080") + "/";
            List<ServiceHost> hosts = Start(baseUrl, Console.WriteLine);
            Console.WriteLine(hosts.Count + " services open; press Enter to stop.");
            Console.ReadLine();
            foreach (var host in hosts)
            {
                host.Close();
            }
        }
    }
}
