// Stands in for the core's person title and suffix models (ZalsaRen.InterAction.API.Core.Models) and their
// search models built from the 008 criteria.
using System;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.Core.Models
{
    public abstract class PersonNamePartModel
    {
        public DomainId Id { get; set; }
        public string DisplayValue { get; set; }
        public DomainId LanguageId { get; set; }
        public int DisplayOrder { get; set; }
    }

    public class PersonTitleModel : PersonNamePartModel
    {
    }

    public class PersonSuffixModel : PersonNamePartModel
    {
    }

    public abstract class PersonNamePartSearchCriteriaModel
    {
        protected PersonNamePartSearchCriteriaModel(string id, bool? includeLanguageNeutral, int? choice, string languageId)
        {
            Id = string.IsNullOrEmpty(id) ? null : DomainId.Parse(id);
            IncludeLanguageNeutral = includeLanguageNeutral ?? true;
            Choice = choice ?? (int)LanguageSpecificTitleChoice.AllLanguages;
            LanguageId = string.IsNullOrEmpty(languageId) ? null : DomainId.Parse(languageId);
        }

        public DomainId Id { get; }
        public bool IncludeLanguageNeutral { get; }
        /// <summary>The LanguageSpecificTitleChoice / LanguageSpecificSuffixChoice value (same numbers).</summary>
        public int Choice { get; }
        public DomainId LanguageId { get; }

        protected static int? Parse<T>(string value)
        {
            return string.IsNullOrEmpty(value) ? (int?)null : Convert.ToInt32(Enum.Parse(typeof(T), value, true));
        }
    }

    public class PersonTitleSearchCriteriaModel : PersonNamePartSearchCriteriaModel
    {
        public PersonTitleSearchCriteriaModel(PersonTitleSearchCriteriaData data)
            : base(data?.Id, data?.IncludeLanguageNeutralTitles, Parse<LanguageSpecificTitleChoice>(data?.IncludeLanguageSpecificTitles), data?.LanguageId)
        {
        }
    }

    public class PersonSuffixSearchCriteriaModel : PersonNamePartSearchCriteriaModel
    {
        public PersonSuffixSearchCriteriaModel(PersonSuffixSearchCriteriaData data)
            : base(data?.Id, data?.IncludeLanguageNeutralSuffixes, Parse<LanguageSpecificSuffixChoice>(data?.IncludeLanguageSpecificSuffixes), data?.LanguageId)
        {
        }
    }
}
