// Stands in for the core's reference-data models (ZalsaRen.InterAction.API.Core.Models): countries, states,
// languages and their search models built from the 008 criteria.
using System.Collections.Generic;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.Core.Models
{
    public class CountryModel
    {
        public DomainId Id { get; set; }
        public string Name { get; set; }
        public string ISOCode { get; set; }
        public string StateNomenclature { get; set; }
        public string PostalCodeNomenclature { get; set; }
        public bool HasStates { get; set; }
        public List<StateModel> States { get; set; }
        public bool IsActive { get; set; }
    }

    public class CountrySearchCriteriaModel
    {
        public CountrySearchCriteriaModel(CountrySearchCriteriaData data)
        {
            Id = string.IsNullOrEmpty(data.Id) ? null : DomainId.Parse(data.Id);
            Name = data.Name;
            ISOCode = data.ISOCode;
            StartsWithSearch = data.StartsWithSearch ?? false;
        }

        public DomainId Id { get; }
        public string Name { get; }
        public string ISOCode { get; }
        public bool StartsWithSearch { get; }
    }

    public class CountryReturnOptionsModel
    {
        public CountryReturnOptionsModel(CountryReturnOptionsData data)
        {
            IncludeStates = data.IncludeStates ?? false;
        }

        public bool IncludeStates { get; }
    }

    public class StateModel
    {
        public DomainId Id { get; set; }
        public DomainId CountryId { get; set; }
        public string Name { get; set; }
        public string Abbreviation { get; set; }
        public bool IsActive { get; set; }
    }

    public class StateSearchCriteriaModel
    {
        public StateSearchCriteriaModel(StateSearchCriteriaData data)
        {
            if (data == null)
            {
                return;
            }
            Id = string.IsNullOrEmpty(data.Id) ? null : DomainId.Parse(data.Id);
            CountryId = string.IsNullOrEmpty(data.CountryId) ? null : DomainId.Parse(data.CountryId);
            Name = data.Name;
            Abbreviation = data.Abbreviation;
            StartsWithSearch = data.StartsWithSearch ?? false;
        }

        public DomainId Id { get; }
        public DomainId CountryId { get; }
        public string Name { get; }
        public string Abbreviation { get; }
        public bool StartsWithSearch { get; }
    }

    public class LanguageModel
    {
        public DomainId Id { get; set; }
        public string ISOCode { get; set; }
        public string EnglishName { get; set; }
        public string LocalName { get; set; }
        public bool IsActive { get; set; }
    }

    public class LanguageSearchCriteriaModel
    {
        public LanguageSearchCriteriaModel(LanguageSearchCriteriaData data)
        {
            Id = string.IsNullOrEmpty(data.Id) ? null : DomainId.Parse(data.Id);
            IsoCode = data.IsoCode;
            EnglishName = data.EnglishName;
            LocalName = data.LocalName;
            StartsWithSearch = data.StartsWithSearch ?? false;
        }

        public DomainId Id { get; }
        public string IsoCode { get; }
        public string EnglishName { get; }
        public string LocalName { get; }
        public bool StartsWithSearch { get; }
    }
}
