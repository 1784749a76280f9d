/*
 * Holds optional filters for a user find: id, account and person names, contact and group ids,
 * locale, and tri-state switches such as inactive, professional, contact-linked and
 * process-specific users. Every member is optional, so a caller sets only what it wants to match.
 * ToString builds a labelled text form through StringBuilderTools, using nameof so the labels
 * follow renames.
 */
using System;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using ZalsaRen.InterAction.API.Common.Logging;


namespace ZalsaRen.InterAction.API.Transport.Requests
{
    /// <summary>
    /// UserSearchCriteriaData
    /// </summary>
    [DataContract(Name = "UserSearchCriteriaData", Namespace = "http://www.crm-platform.example/v1.0/API/Transport")]
    public class UserSearchCriteriaData
    {
        #region attributes

        [DataMember(IsRequired = false, Order = 1)]
        public string Id { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string AccountName { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string FirstName { get; set; }


        [DataMember(IsRequired = false, Order = 1)]
        public string LastName { get; set; }

        /// <summary>
        /// Boolean? is the same type as bool?, and null keeps the switch distinct from an explicit
        /// false.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public Boolean? IncludeInactive { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public Boolean? IsProfessional { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public Boolean? IsAssociatedToContact { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string ContactId { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public string GroupId { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public Boolean? StartsWithSearch { get; set; }

        [DataMember(IsRequired = false, Order = 1)]
        public Boolean? IncludeProcessSpecificUsers { get; set; }

        /// <summary>
        /// A free-form string; no locale format is checked here.
        /// </summary>
        [DataMember(IsRequired = false, Order = 1)]
        public string LocaleCode { get; set; }

        #endregion attributes

        #region Properties

        /// <summary>
        /// ToString
        /// </summary>
        public override string ToString()
        {
            var sb = new StringBuilder();
            // nameof keeps each label equal to its property name; for example, renaming GroupId
            // renames its label too. Ten of the twelve members are written, in declaration order,
            // and IncludeProcessSpecificUsers and LocaleCode never appear in this text.
            StringBuilderTools.Append(sb, Id, nameof(Id), BracketIndicator.Square);
            StringBuilderTools.Append(sb, AccountName, nameof(AccountName), BracketIndicator.Square);
            StringBuilderTools.Append(sb, FirstName, nameof(FirstName), BracketIndicator.Square);
            StringBuilderTools.Append(sb, LastName, nameof(LastName), BracketIndicator.Square);
            StringBuilderTools.Append(sb, IncludeInactive, nameof(IncludeInactive), BracketIndicator.Square);
            StringBuilderTools.Append(sb, IsProfessional, nameof(IsProfessional), BracketIndicator.Square);
            StringBuilderTools.Append(sb, IsAssociatedToContact, nameof(IsAssociatedToContact), BracketIndicator.Square);
            StringBuilderTools.Append(sb, ContactId, nameof(ContactId), BracketIndicator.Square);
            StringBuilderTools.Append(sb, GroupId, nameof(GroupId), BracketIndicator.Square);
            StringBuilderTools.Append(sb, StartsWithSearch, nameof(StartsWithSearch), BracketIndicator.Square);
            return sb.ToString();
        }

        #endregion Properties
    }
}
