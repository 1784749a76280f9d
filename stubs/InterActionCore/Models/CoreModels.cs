// Stands in for the core's models (ZalsaRen.InterAction.API.Core.Models) used by the server start-up and
// sessions.
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.Core.Models
{
    public class ApplicationDefaultModel
    {
        public DomainId Id { get; set; }

        public string Name { get; set; }

        public string Value { get; set; }

        public string DatabaseValue => Value;
    }

    public class ApplicationDefaultSearchCriteriaModel
    {
        public ApplicationDefaultSearchCriteriaModel(ApplicationDefaultSearchCriteriaData data)
        {
            Id = string.IsNullOrEmpty(data.Id) ? null : DomainId.Parse(data.Id);
            Name = string.IsNullOrEmpty(data.Name) ? null : data.Name;
            StartsWithSearch = data.StartsWithSearch ?? false;
        }

        public DomainId Id { get; }

        public string Name { get; }

        public bool StartsWithSearch { get; }
    }

    public class UserModel
    {
        public DomainId Id { get; set; }

        public string AccountName { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string DisplayName { get; set; }

        public bool? IsActive { get; set; }

        public bool? IsProfessional { get; set; }

        public bool IsProcessSpecific { get; set; }

        public DomainId FirmContactId { get; set; }

        public DomainId ContactCollectionId { get; set; }

        public string UserLocale { get; set; }
    }
}
