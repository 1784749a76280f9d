// Stands in for the core's ContactConnectionHelper (ZalsaRen.InterAction.API.Core.Controllers.Helpers), which
// turns the relationships of firm staff (the contact side) into one connection per staff member, holding the
// contacts each is related to; and for its FirmContactController and FirmContactDataSet, which read a firm
// contact's row from the contacts held in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Data.DataSets;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Core.Controllers.Helpers
{
    public class ContactConnectionHelper
    {
        /// <summary>Coworkers who know one contact: the result holds the coworkers only.</summary>
        public const string FromCoworker = "Coworker";

        /// <summary>Staff who know people at a company: the result holds those people too.</summary>
        public const string FromEmployee = "Employee";

        private readonly string m_From;
        private readonly RelationshipDirector.FindRelationshipsResult m_Results;

        public ContactConnectionHelper(string from, RelationshipDirector.FindRelationshipsResult results)
        {
            m_From = from;
            m_Results = results;
        }

        public static RelationshipReturnOptionsModel BuildRelationshipReturnOptions<T>(string from, T returnOptions) where T : CoworkerConnectionReturnOptionsModel
        {
            return new RelationshipReturnOptionsModel { IncludeContact = true, IncludeRelatedContact = from == FromEmployee && returnOptions.IncludeContacts };
        }

        public static List<DomainId> FindPersonnelFolderIds(CoreRequest request)
        {
            return request.Directors.FolderDirector.FindFirmPersonnelFolderIds();
        }

        /// <summary>One connection per contact of the relationships, in the order first met.</summary>
        public List<T> BuildConnections<T>(bool includeRelationships, Func<RelationshipModel, RelationshipData> translate, Action<T, RelationshipData> addRelationship)
            where T : ContactConnectionData, new()
        {
            var connections = new List<T>();
            foreach (var group in m_Results.Relationships.GroupBy(r => r.ContactId))
            {
                ContactModel contact = m_Results.Contacts.FirstOrDefault(c => c.Id == group.Key) ?? new ContactModel { Id = group.Key };
                var connection = new T
                {
                    ContactId = group.Key.ToString(),
                    DisplayName = contact.DisplayName,
                    Title = contact.JobTitle,
                    CompanyName = contact.CompanyName,
                    ContactSate = contact.ContactState,
                    ConnectedContactIds = group.Select(r => r.RelatedContactId.ToString()).Distinct().ToList()
                };
                if (includeRelationships)
                {
                    foreach (RelationshipModel relationship in group)
                    {
                        addRelationship(connection, translate(relationship));
                    }
                }
                connections.Add(connection);
            }
            return connections;
        }

        /// <summary>The contacts of the connections given (and, for employee connections, those they know).</summary>
        public List<ContactData> BuildContacts<T>(List<T> connections, Func<ContactModel, ContactData> translate) where T : ContactConnectionData
        {
            var ids = connections.Select(c => c.ContactId).ToList();
            if (m_From == FromEmployee)
            {
                ids.AddRange(connections.SelectMany(c => c.ConnectedContactIds));
            }
            return ids.Distinct().Select(id => m_Results.Contacts.Concat(m_Results.RelatedContacts ?? new List<ContactModel>()).FirstOrDefault(c => c.Id.ToString() == id))
                .Where(c => c != null).Select(translate).ToList();
        }

        /// <summary>By the sort levels' ContactConnectionData members; by display name without any.</summary>
        public static void Sort<T>(List<T> connections, SimpleSortModel sortContext) where T : ContactConnectionData
        {
            List<T> sorted = sortContext != null && sortContext.Levels.Count > 0 ? sortContext.Sort(connections) : connections.OrderBy(c => c.DisplayName).ToList();
            connections.Clear();
            connections.AddRange(sorted);
        }
    }
}

namespace ZalsaRen.InterAction.API.Core.Controllers
{
    public partial class CoreControllers
    {
        public FirmContactController GetFirmContactController() => new FirmContactController();
    }

    public class FirmContactController
    {
        /// <summary>The firm contact's row; no row when there is no firm contact of that id.</summary>
        public FirmContactDataSet.FirmContactDataTable GetByListingId(DomainId contactId)
        {
            var table = new FirmContactDataSet.FirmContactDataTable();
            ContactModel contact = ContactDirector.Contacts.Get(contactId);
            if (contact != null && contact.Id.ClassType == DomainId.DomainIdClassType.FirmContact)
            {
                table.Add(new FirmContactDataSet.FirmContactRow { ContactEntityType = contact.ContactEntityType });
            }
            return table;
        }
    }
}

namespace ZalsaRen.InterAction.API.Data.DataSets
{
    public class FirmContactDataSet
    {
        public class FirmContactDataTable : List<FirmContactRow>
        {
        }

        public class FirmContactRow
        {
            public ContactEntityTypeIndicator ContactEntityType { get; set; }
        }
    }
}
