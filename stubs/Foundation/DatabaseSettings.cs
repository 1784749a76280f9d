// Stand-in for the foundation library's database settings (Interface.Foundation.Data.Configuration):
// the database the server uses, read from the application settings.
using System.Configuration;

namespace Interface.Foundation.Data.Configuration
{
    public class DatabaseSettings
    {
        public DatabaseSettings()
        {
            ServerName = ConfigurationManager.AppSettings["DatabaseServer"];
            DatabaseName = ConfigurationManager.AppSettings["DatabaseName"];
            DatabaseDriver = ConfigurationManager.AppSettings["DatabaseDriver"];
            SchemaOwner = ConfigurationManager.AppSettings["DatabaseSchemaOwner"];
            int port;
            Port = int.TryParse(ConfigurationManager.AppSettings["DatabasePort"], out port) ? port : 0;
        }

        public string ServerName { get; private set; }

        public string DatabaseName { get; private set; }

        public string DatabaseDriver { get; private set; }

        public string SchemaOwner { get; private set; }

        public int Port { get; private set; }
    }
}
