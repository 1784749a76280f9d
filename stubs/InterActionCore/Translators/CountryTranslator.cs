// Stands in for the core's reference-data translators (ZalsaRen.InterAction.API.Core.Translators): countries
// with their states, states, languages, phone/e-address/location types, person titles and suffixes, units of
// measure, task groups and task priorities, statuses and types to 008 transport objects.
using System.Collections.Generic;
using System.Linq;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.Core.Translators
{
    public class CountryTranslator
    {
        /// <summary>Country models to country transport objects (the type arguments name the two).</summary>
        public List<TData> TranslateToTransportList<TModel, TData>(IEnumerable<TModel> models)
        {
            return models.Cast<CountryModel>().Select(ServerObjectTranslator.Translate).Cast<TData>().ToList();
        }
    }

    public static partial class ServerObjectTranslator
    {
        public static CountryData Translate(CountryModel model)
        {
            return new CountryData
            {
                Id = model.Id.ToString(),
                Name = model.Name,
                ISOCode = model.ISOCode,
                StateNomenclature = model.StateNomenclature,
                PostalCodeNomenclature = model.PostalCodeNomenclature,
                HasStates = model.HasStates,
                States = model.States == null ? null : model.States.Select(Translate).ToList(),
                IsActive = model.IsActive
            };
        }

        public static StateData Translate(StateModel model)
        {
            return new StateData { Id = model.Id.ToString(), CountryId = model.CountryId.ToString(), Name = model.Name, Abbreviation = model.Abbreviation, IsActive = model.IsActive };
        }

        public static List<StateData> TranslateToTransportList(IList<StateModel> models)
        {
            return models.Select(Translate).ToList();
        }

        public static PhoneTypeData Translate(PhoneTypeModel model)
        {
            return new PhoneTypeData { Id = model.Id.ToString(), Name = model.Name, IsActive = model.IsActive, WeightedOrder = model.WeightedOrder, IsSystem = model.IsSystem };
        }

        public static ElectronicAddressTypeData Translate(ElectronicAddressTypeModel model)
        {
            return new ElectronicAddressTypeData { Id = model.Id.ToString(), Name = model.Name, IsActive = model.IsActive, WeightedOrder = model.WeightedOrder, IsSystem = model.IsSystem };
        }

        public static List<ElectronicAddressTypeData> TranslateToTransportList(List<ElectronicAddressTypeModel> models)
        {
            return models.Select(Translate).ToList();
        }

        public static LocationTypeData Translate(LocationTypeModel model)
        {
            return new LocationTypeData
            {
                Id = model.Id.ToString(),
                Name = model.Name,
                IsActive = model.IsActive,
                WeightedOrder = model.WeightedOrder,
                IsSystem = model.IsSystem,
                IsUnique = model.IsUnique,
                PersonCompanyAllowed = model.PersonCompanyAllowed
            };
        }

        public static List<LocationTypeData> TranslateToTransportList(IList<LocationTypeModel> models)
        {
            return models.Select(Translate).ToList();
        }

        public static List<TitleData> TranslateToTransportList(List<PersonTitleModel> titles)
        {
            return titles.Select(t => new TitleData { Id = t.Id.ToString(), DisplayValue = t.DisplayValue, LanguageId = t.LanguageId?.ToString(), DisplayOrder = t.DisplayOrder }).ToList();
        }

        public static List<SuffixData> TranslateToTransportList(List<PersonSuffixModel> suffixes)
        {
            return suffixes.Select(t => new SuffixData { Id = t.Id.ToString(), DisplayValue = t.DisplayValue, LanguageId = t.LanguageId?.ToString(), DisplayOrder = t.DisplayOrder }).ToList();
        }

        public static List<UnitOfMeasureData> Translate(List<UnitOfMeasureModel> models)
        {
            return models.Select(u => new UnitOfMeasureData { Id = u.Id.ToString(), Name = u.Name, ISOCode = u.ISOCode, DisplayMask = u.DisplayMask, IsActive = u.IsActive, IsSearchable = u.IsSearchable }).ToList();
        }

        public static List<TaskGroupData> Translate(IList<TaskGroupModel> models)
        {
            return models.Select(g => new TaskGroupData { Id = g.Id.ToString(), Name = g.Name }).ToList();
        }

        public static List<TaskPriorityData> Translate(List<TaskPriorityModel> models)
        {
            return models.Select(p => new TaskPriorityData { Id = p.Id.ToString(), Name = p.Name, Description = p.Description, IsOutOfBox = p.IsOutOfBox }).ToList();
        }

        public static List<TaskStatusData> Translate(List<TaskStatusModel> models)
        {
            return models.Select(s => new TaskStatusData { Id = s.Id.ToString(), Name = s.Name, Description = s.Description, OutOfBoxIndicator = s.IsOutOfBox }).ToList();
        }

        public static List<TaskTypeData> Translate(List<TaskTypeModel> models)
        {
            return models.Select(t => new TaskTypeData
            {
                Id = t.Id.ToString(),
                Name = t.Name,
                Description = t.Description,
                IsOutOfBox = t.IsOutOfBox,
                ExpirationDays = t.ExpirationDays,
                IsExpirationOverridable = t.IsExpirationOverridable,
                IsActive = t.IsActive,
                TaskGroupId = t.TaskGroupId.ToString()
            }).ToList();
        }

        public static LanguageData Translate(LanguageModel model)
        {
            return new LanguageData { Id = model.Id.ToString(), ISOCode = model.ISOCode, EnglishName = model.EnglishName, LocalName = model.LocalName, IsActive = model.IsActive };
        }

        public static List<LanguageData> TranslateToTransportList(IList<LanguageModel> models)
        {
            return models.Select(Translate).ToList();
        }
    }
}
