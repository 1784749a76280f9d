// Stands in for the core's models (ZalsaRen.InterAction.API.Core.Models) used by the server start-up and
// sessions.
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Data;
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
        public DomainId IdAsDomainId => Id;
        public string AccountName { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public DomainId FirmContactId { get; set; }
        public DomainId ContactCollectionId { get; set; }
        public string Locale { get; set; }
        public bool IsActive { get; set; }
        /// <summary>The firm contact, when the search asked for it (IncludeContact) and it is stored.</summary>
        public ContactModel FirmContact { get; set; }

        /// <summary>A firm contact id is a class-typed dual id (FirmContact:5.1); "0.0" names none.</summary>
        public bool HasFirmContact => FirmContactId.SingleId != 0 || !FirmContactId.DualId.IsEmpty();

        public static UserModel From(UserAccount account)
        {
            return account == null ? null : new UserModel
            {
                Id = account.Id,
                AccountName = account.AccountName,
                FirstName = account.FirstName,
                LastName = account.LastName,
                FirmContactId = account.FirmContactId,
                ContactCollectionId = account.ContactCollectionId,
                Locale = account.Locale,
                IsActive = account.IsActive
            };
        }
    }

    public class UserSearchCriteriaModel
    {
        public UserSearchCriteriaModel()
        {
        }

        public UserSearchCriteriaModel(UserSearchCriteriaData data)
        {
            Id = string.IsNullOrEmpty(data.Id) ? null : DomainId.Parse(data.Id);
            AccountName = data.AccountName;
            FirstName = data.FirstName;
            LastName = data.LastName;
            ContactId = string.IsNullOrEmpty(data.ContactId) ? null : DomainId.Parse(data.ContactId);
            StartsWithSearch = data.StartsWithSearch ?? false;
            IncludeProcessSpecificUsers = data.IncludeProcessSpecificUsers ?? false;
        }

        public DomainId Id { get; set; }
        public string AccountName { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public DomainId ContactId { get; set; }
        public bool StartsWithSearch { get; set; }
        public bool IncludeProcessSpecificUsers { get; set; }
    }

    public class UserReturnOptionsModel
    {
        public UserReturnOptionsModel()
        {
        }

        public UserReturnOptionsModel(UserReturnOptionsData data)
        {
            IncludeContact = data.IncludeContact ?? false;
        }

        public bool IncludeContact { get; set; }
    }
}

namespace ZalsaRen.InterAction.API.Core.Models
{
    public class NomenclatureModel
    {
        public DomainId Id { get; set; }

        public DomainId ProjectTypeId { get; set; }

        public NomenclatureType NomenclatureType { get; set; }

        public string Value { get; set; }

        public string PluralValue { get; set; }

        public string IndefiniteArticle { get; set; }
    }
}

namespace ZalsaRen.InterAction.API.Core.Models
{
    public class UnitOfMeasureModel
    {
        public DomainId Id { get; set; }
        public string Name { get; set; }
        public string ISOCode { get; set; }
        public string DisplayMask { get; set; }
        public bool IsActive { get; set; }
        public bool IsSearchable { get; set; }
    }

    public class UnitOfMeasureSearchCriteriaModel
    {
        public UnitOfMeasureSearchCriteriaModel(UnitOfMeasureSearchCriteriaData data)
        {
            Id = string.IsNullOrEmpty(data.Id) ? null : DomainId.Parse(data.Id);
            ISOCode = data.ISOCode;
            IncludeInactive = data.IncludeInactive ?? false;
            IsSearchable = data.IsSearchable;
        }

        public DomainId Id { get; }
        public string ISOCode { get; }
        public bool IncludeInactive { get; }
        public bool? IsSearchable { get; }
    }

    public class TaskGroupModel
    {
        public DomainId Id { get; set; }
        public string Name { get; set; }
    }
}

namespace ZalsaRen.InterAction.API.Core.Models
{
    public class UsageLogModel
    {
        public string Area { get; set; }
        public string ClientEnvironment { get; set; }
        public string ClientType { get; set; }
        public string ClientVersion { get; set; }
        public System.Guid ElementId { get; set; }
        public string ElementName { get; set; }
        public System.DateTime EventDateTimeUTC { get; set; }
        public string EventType { get; set; }
        public int UserId { get; set; }
        public int ProxyUserId { get; set; }
    }
}
