// Stands in for the core's models (ZalsaRen.InterAction.API.Core.Models) used by the server start-up and
// sessions.
using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.Core.Models
{
    public class ApplicationDefaultModel
    {
        public DomainId Id { get; set; }

        public string Value { get; set; }
    }

    public class UserModel
    {
        public DomainId Id { get; set; }

        public string AccountName { get; set; }
    }
}
