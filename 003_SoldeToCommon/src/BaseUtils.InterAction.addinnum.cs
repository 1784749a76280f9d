using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Interface.Foundation.Common;
using SoldeTo.Common.DTOs;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.DotNet;
using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;
using ZalsaRen.InterAction.API.DotNet.Domain.PhonesAndAddresses;
using ZalsaRen.InterAction.API.DotNet.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions;

namespace SoldeTo.Common
{
    public static partial class BaseUtils
    {
        /// <summary>
        /// A session with the InterAction server at the ContactUrl setting, signed in as the
        /// Windows user; null when no server is set.
        /// </summary>
        private static Connection ConnectToInterAction()
        {
            if (string.IsNullOrWhiteSpace(ConfigSettings.ContactUrl))
            {
                return null;
            }
            var connection = new Connection("SoldeTo", ConfigSettings.ContactUrl);
            connection.Authenticate();
            return connection;
        }

        /// <summary>
        /// The firm's InterAction contacts (companies only for a company search) whose names match
        /// the search terms; empty when no server is set.
        /// </summary>
        public static List<AuthorWithPathsDTO> GetInterActionContactsByType(string filter, bool companySearch, CancellationToken ct)
        {
            ct.ThrowIfCancellationRequested();
            Connection connection = ConnectToInterAction();
            if (connection == null)
            {
                return new List<AuthorWithPathsDTO>();
            }
            try
            {
                var found = connection.Contacts.FindContactsBySearchTerms(filter, UserFirmScopeIndicator.Firm,
                    companySearch ? ContactEntityTypeIndicator.Company : (ContactEntityTypeIndicator?)null, new ContactReturnOptions(), new PageContext(PagingMode.StandardPaging));
                ct.ThrowIfCancellationRequested();
                return (found?.MatchedContacts ?? new List<MatchedContact>()).Select(m => m.Contact).Where(c => c != null).Select(c => new AuthorWithPathsDTO
                {
                    EntryId = c.Id.ToString(),
                    FullName = c.DisplayName,
                    CompanyName = (c as Person)?.AssociatedCompany?.DisplayName ?? (c.IsCompany ? c.DisplayName : null),
                    JobTitle = (c as Person)?.JobTitle
                }).ToList();
            }
            finally
            {
                connection.CloseSession();
            }
        }

        /// <summary>
        /// The details of a firm contact: names, department, company, its phones, faxes and e-mail
        /// addresses, its first address and the others as alternates. Null when no server is set.
        /// </summary>
        public static AuthorWithPathsDTO GetInteractionContactDetails(string entryId)
        {
            Connection connection = ConnectToInterAction();
            if (connection == null)
            {
                return null;
            }
            try
            {
                Contact contact = connection.Contacts.GetFirmContact(DomainId.Parse(entryId));
                if (contact == null)
                {
                    return null;
                }
                var person = contact as Person;
                var informations = new List<AContactInformationDTO>();
                foreach (Phone phone in contact.Phones ?? Enumerable.Empty<Phone>())
                {
                    bool fax = phone.PhoneType?.Id == InterActionConstants.PhoneTypeId.Fax;
                    informations.Add(new AContactInformationDTO { Type = fax ? "Fax" : "Phone", Details = phone.PhoneNumber });
                }
                foreach (ElectronicAddress address in contact.ElectronicAddresses ?? Enumerable.Empty<ElectronicAddress>())
                {
                    if (address.ElectronicAddressType?.Id == InterActionConstants.ElectronicAddressTypeId.Email)
                    {
                        informations.Add(new AContactInformationDTO { Type = "Email", Details = address.AddressText });
                    }
                }
                var addresses = (contact.Addresses ?? Enumerable.Empty<Address>()).Select(a => new AuthorAddressDTO
                {
                    Address1 = a.Street, City = a.City, Province = a.State, PostalCode = a.PostalCode, Country = a.CountryName
                }).ToList();
                string company = person?.AssociatedCompany?.DisplayName ?? (contact.IsCompany ? contact.DisplayName : null);
                return new AuthorWithPathsDTO
                {
                    EntryId = entryId,
                    FullName = contact.DisplayName,
                    Prefix = person?.Title,
                    FirstName = person?.FirstName,
                    LastName = person?.LastName,
                    Suffix = person?.Suffix,
                    JobTitle = person?.JobTitle,
                    Department = person?.Department,
                    CompanyName = company,
                    Companies = company == null ? new List<ACompanyDTO>() : new List<ACompanyDTO> { new ACompanyDTO { Name = company } },
                    ContactInformations = informations,
                    Addresses = addresses.Take(1).ToList(),
                    AlternateAddresses = addresses.Skip(1).ToList()
                };
            }
            finally
            {
                connection.CloseSession();
            }
        }
    }
}
