using System;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria
{
    public class PersonTitleSearchCriteria : SearchCriteria<PersonTitleSearchCriteriaData>
    {
        #region Properties

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        public DomainId Id { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [return default titles].
        /// </summary>
        /// <value><c>true</c> if [return default titles]; otherwise, <c>false</c>.</value>
        public bool? IncludeDefaultTitles { get; set; }

        /// <summary>
        /// Gets or sets a value for LanguageSpecificTitleChoice
        /// </summary>
        /// <value><c>Enum Value</c>.</value>
        public LanguageSpecificTitleChoice? IncludeLanguageSpecific { get; set; }

        /// <summary>
        /// Gets or sets the language id.
        /// </summary>
        /// <value>The language id.</value>
        public DomainId LanguageId { get; set; }
        #endregion
        /// <summary>
        /// Populates the transport query fields.
        /// </summary>
        /// <param name="transportQueryFields">The fields.</param>
        protected override void PopulateTransportQueryFields(PersonTitleSearchCriteriaData transportQueryFields)
        {
            transportQueryFields.Id = GetValueAsString(this.Id);
            // The request field has a different name: IncludeDefaultTitles is sent as
            // IncludeLanguageNeutralTitles.
            transportQueryFields.IncludeLanguageNeutralTitles = this.IncludeDefaultTitles;
            // Convert.ToString turns a null enum into an empty string, not null, and a set value
            // into its enum name.
            transportQueryFields.IncludeLanguageSpecificTitles = Convert.ToString(this.IncludeLanguageSpecific);
            // These use Convert.ToString instead of GetValueAsString, so an unset id is sent as an
            // empty string.
            transportQueryFields.LanguageId = Convert.ToString(this.LanguageId);
        }

        /// <summary>
        /// Provides easy criteria creation for PersonTitleSearchCriteria.
        /// </summary>
        public static class EasyCriteria
        {
            /// <summary>
            /// Returns all the Default titles.
            /// </summary>
            public static PersonTitleSearchCriteria Default { get { return new PersonTitleSearchCriteria { IncludeDefaultTitles = true, IncludeLanguageSpecific = LanguageSpecificTitleChoice.AllLanguages, Id = null, LanguageId = null }; } }
        }
    }
}
