/*
 * Person-suffix criteria: an id, a language id and two options on which suffixes to include,
 * turned into the transport request fields.
 */
using System;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria
{
    public class PersonSuffixSearchCriteria : SearchCriteria<PersonSuffixSearchCriteriaData>
    {
        public DomainId Id { get; set; }

        public bool? IncludeDefaultSuffixes { get; set; }

        public LanguageSpecificSuffixChoice? IncludeLanguageSpecific { get; set; }

        public DomainId LanguageId { get; set; }

        protected override void PopulateTransportQueryFields(PersonSuffixSearchCriteriaData transportQueryFields)
        {
            transportQueryFields.Id = GetValueAsString(Id);
            // IncludeDefaultSuffixes is sent under the name IncludeLanguageNeutralSuffixes, with
            // the nullable value unchanged.
            transportQueryFields.IncludeLanguageNeutralSuffixes = IncludeDefaultSuffixes;
            // Convert.ToString turns a null choice into an empty string and a set choice into its
            // member name, such as CurrentLanguageOnly.
            transportQueryFields.IncludeLanguageSpecificSuffixes = Convert.ToString(IncludeLanguageSpecific);
            transportQueryFields.LanguageId = Convert.ToString(LanguageId);
        }

        #region Easy Criteria

        public static class EasyCriteria
        {
            /// <summary>
            /// Returns a new instance on each read, so callers can change it without affecting
            /// later reads. It turns default suffixes on, picks the current language only, and sets
            /// no id or language filter.
            /// </summary>
            public static PersonSuffixSearchCriteria Default
            {
                get
                {
                    return new PersonSuffixSearchCriteria()
                    {
                        IncludeDefaultSuffixes = true,
                        IncludeLanguageSpecific = LanguageSpecificSuffixChoice.CurrentLanguageOnly,
                        Id = null,
                        LanguageId = null
                    };
                }
            }
        }

        #endregion
    }
}
