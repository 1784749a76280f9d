// Stands in for the core's PersonTitleDirector and PersonSuffixDirector: name titles and suffixes, neutral
// or of one language, from the [PersonTitles] and [PersonSuffixes] sections of InterActionCore.data; their
// display order is the TitleSuffixSortOrder application default.
using System;
using System.Collections.Generic;
using System.Linq;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Data;

namespace ZalsaRen.InterAction.API.Core.Directors
{
    public partial class CoreDirectors
    {
        public PersonTitleDirector PersonTitleDirector => new PersonTitleDirector(m_Request);

        public PersonSuffixDirector PersonSuffixDirector => new PersonSuffixDirector(m_Request);
    }

    internal static class PersonNameParts
    {
        /// <summary>
        /// Rows "id = display value, language id (empty: neutral), display order"; choice is the 004
        /// LanguageSpecific…Choice value (AllLanguages when not given).
        /// </summary>
        public static List<T> Find<T>(CoreRequest request, string section, PersonNamePartSearchCriteriaModel criteria) where T : PersonNamePartModel, new()
        {
            DomainId myLanguage = MyLanguageId(request);
            return CoreDataStore.GetSection(section).Select(pair =>
            {
                string[] values = pair.Value.Split(',').Select(v => v.Trim()).ToArray();
                return new T { Id = DomainId.Parse(pair.Key), DisplayValue = values[0], LanguageId = values[1].Length == 0 ? null : DomainId.Parse(values[1]), DisplayOrder = int.Parse(values[2]) };
            })
            .Where(p => criteria.Id == null || p.Id == criteria.Id)
            .Where(p => p.LanguageId == null ? criteria.IncludeLanguageNeutral
                : criteria.Choice == 0 || criteria.Choice == 4 ? true
                : criteria.Choice == 2 ? p.LanguageId == myLanguage
                : criteria.Choice == 3 ? p.LanguageId == criteria.LanguageId
                : false)
            .OrderBy(p => p.DisplayOrder).ToList();
        }

        public static TitleSuffixDisplayOrder SortOrder(CoreRequest request)
        {
            string value = request.Directors.ApplicationDefaultDirector.GetHiddenAppDefaultValue(InterActionConstants.ApplicationDefaultId.TitleSuffixSortOrder);
            return (TitleSuffixDisplayOrder)Enum.Parse(typeof(TitleSuffixDisplayOrder), value);
        }

        /// <summary>The language of the signed-in user's locale (en-US: the language with ISO code en).</summary>
        private static DomainId MyLanguageId(CoreRequest request)
        {
            string locale = request.Directors.UserDefaultDirector.GetUserLocale(request.Session.UserIDAsDomainId).Locale ?? string.Empty;
            string iso = locale.Split('-')[0];
            var language = CoreDataStore.GetSection("Languages").FirstOrDefault(pair => string.Equals(pair.Value.Split(',')[0].Trim(), iso, StringComparison.OrdinalIgnoreCase));
            return language.Key == null ? null : DomainId.Parse(language.Key);
        }
    }

    public class PersonTitleDirector
    {
        private readonly CoreRequest m_Request;

        public PersonTitleDirector(CoreRequest request)
        {
            m_Request = request;
        }

        public class FindResult
        {
            public List<PersonTitleModel> Titles { get; set; }
            public TitleSuffixDisplayOrder SortOrder { get; set; }
        }

        public FindResult FindPersonTitles(PersonTitleSearchCriteriaModel criteria)
        {
            return new FindResult { Titles = PersonNameParts.Find<PersonTitleModel>(m_Request, "PersonTitles", criteria), SortOrder = PersonNameParts.SortOrder(m_Request) };
        }
    }

    public class PersonSuffixDirector
    {
        private readonly CoreRequest m_Request;

        public PersonSuffixDirector(CoreRequest request)
        {
            m_Request = request;
        }

        public class FindResult
        {
            public List<PersonSuffixModel> Suffixes { get; set; }
            public TitleSuffixDisplayOrder SortOrder { get; set; }
        }

        public FindResult FindPersonSuffixes(PersonSuffixSearchCriteriaModel criteria)
        {
            return new FindResult { Suffixes = PersonNameParts.Find<PersonSuffixModel>(m_Request, "PersonSuffixes", criteria), SortOrder = PersonNameParts.SortOrder(m_Request) };
        }
    }
}
