// Stands in for the core's reference-data directors (CountryDirector, StateDirector, LanguageDirector):
// countries, their states and languages from the [Countries], [States] and [Languages] sections of
// InterActionCore.data, searched in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Data;

namespace ZalsaRen.InterAction.API.Core.Directors
{
    public partial class CoreDirectors
    {
        public CountryDirector CountryDirector => new CountryDirector(m_Request);

        public StateDirector StateDirector => new StateDirector(m_Request);

        public LanguageDirector LanguageDirector => new LanguageDirector(m_Request);
    }

    internal static class ReferenceData
    {
        public static IEnumerable<string[]> Rows(string section)
        {
            return CoreDataStore.GetSection(section).Select(pair => new[] { pair.Key }.Concat(pair.Value.Split(',').Select(v => v.Trim())).ToArray());
        }

        public static bool Matches(string value, string wanted, bool startsWith)
        {
            return string.IsNullOrEmpty(wanted)
                || (startsWith ? (value ?? string.Empty).StartsWith(wanted, StringComparison.OrdinalIgnoreCase) : string.Equals(value, wanted, StringComparison.OrdinalIgnoreCase));
        }

        public static List<StateModel> States()
        {
            return Rows("States").Select(r => new StateModel { Id = DomainId.Parse(r[0]), CountryId = DomainId.Parse(r[1]), Name = r[2], Abbreviation = r[3], IsActive = true }).ToList();
        }
    }

    public class CountryDirector
    {
        private readonly CoreRequest m_Request;

        public CountryDirector(CoreRequest request)
        {
            m_Request = request;
        }

        public class FindResult
        {
            public List<CountryModel> Countries { get; set; }
            public int? TotalCount { get; set; }
        }

        public FindResult FindCountries(CountrySearchCriteriaModel criteria, CountryReturnOptionsModel returnOptions, SimpleSortModel sort)
        {
            List<StateModel> states = ReferenceData.States();
            IEnumerable<CountryModel> countries = ReferenceData.Rows("Countries").Select(r => new CountryModel
            {
                Id = DomainId.Parse(r[0]),
                Name = r[1],
                ISOCode = r[2],
                StateNomenclature = r[3],
                PostalCodeNomenclature = r[4],
                IsActive = true
            });
            if (criteria != null)
            {
                countries = countries.Where(c => (criteria.Id == null || c.Id == criteria.Id)
                    && ReferenceData.Matches(c.Name, criteria.Name, criteria.StartsWithSearch)
                    && ReferenceData.Matches(c.ISOCode, criteria.ISOCode, false));
            }
            List<CountryModel> found = sort != null ? sort.Sort(countries) : countries.OrderBy(c => c.Name).ToList();
            foreach (CountryModel country in found)
            {
                List<StateModel> ofCountry = states.Where(s => s.CountryId == country.Id).ToList();
                country.HasStates = ofCountry.Count > 0;
                country.States = returnOptions != null && returnOptions.IncludeStates ? ofCountry : null;
            }
            return new FindResult { Countries = found, TotalCount = found.Count };
        }
    }

    public class StateDirector
    {
        private readonly CoreRequest m_Request;

        public StateDirector(CoreRequest request)
        {
            m_Request = request;
        }

        public IList<StateModel> FindStates(StateSearchCriteriaModel criteria)
        {
            return ReferenceData.States().Where(s => criteria == null
                || ((criteria.Id == null || s.Id == criteria.Id)
                    && (criteria.CountryId == null || s.CountryId == criteria.CountryId)
                    && ReferenceData.Matches(s.Name, criteria.Name, criteria.StartsWithSearch)
                    && ReferenceData.Matches(s.Abbreviation, criteria.Abbreviation, criteria.StartsWithSearch)))
                .OrderBy(s => s.Name).ToList();
        }
    }

    public class LanguageDirector
    {
        private readonly CoreRequest m_Request;

        public LanguageDirector(CoreRequest request)
        {
            m_Request = request;
        }

        public IList<LanguageModel> FindLanguages(LanguageSearchCriteriaModel criteria)
        {
            return ReferenceData.Rows("Languages").Select(r => new LanguageModel { Id = DomainId.Parse(r[0]), ISOCode = r[1], EnglishName = r[2], LocalName = r[3], IsActive = true })
                .Where(l => criteria == null
                    || ((criteria.Id == null || l.Id == criteria.Id)
                        && ReferenceData.Matches(l.ISOCode, criteria.IsoCode, false)
                        && ReferenceData.Matches(l.EnglishName, criteria.EnglishName, criteria.StartsWithSearch)
                        && ReferenceData.Matches(l.LocalName, criteria.LocalName, criteria.StartsWithSearch)))
                .OrderBy(l => l.EnglishName).ToList();
        }
    }
}
