// Stands in for the core's NomenclatureDirector: the firm's words for the nomenclature tokens of 004
// (NomenclatureTokens), site-wide or per project module, from the [Nomenclature] section of
// InterActionCore.data.
using System.Collections.Generic;
using System.Linq;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Data;

namespace ZalsaRen.InterAction.API.Core.Directors
{
    public partial class CoreDirectors
    {
        public NomenclatureDirector NomenclatureDirector => new NomenclatureDirector(m_Request);
    }

    public class NomenclatureDirector
    {
        private readonly CoreRequest m_Request;

        public NomenclatureDirector(CoreRequest request)
        {
            m_Request = request;
        }

        /// <summary>Null when the token has no site-wide wording.</summary>
        public NomenclatureModel GetNomenclature(NomenclatureTokens.Token token)
        {
            return Find(token.TokenValue);
        }

        /// <summary>The module's own wording, else the site-wide one.</summary>
        public NomenclatureModel GetProjectNomenclature(NomenclatureTokens.Token token, DomainId moduleId)
        {
            return Find(moduleId + " " + token.TokenValue) ?? Find(token.TokenValue);
        }

        /// <summary>The names of the project types, as their nomenclature.</summary>
        public List<NomenclatureModel> FindProjectNomenclature(ProjectNomenclatureSearchCriteriaModel searchCriteria)
        {
            return ProjectReferenceData.Types.Where(t => (searchCriteria.Id == null || t.Id == searchCriteria.Id)
                    && (searchCriteria.ProjectTypeId == null || t.Id == searchCriteria.ProjectTypeId))
                .Select(t => new NomenclatureModel
                {
                    Id = t.Id,
                    ProjectTypeId = t.Id,
                    Value = t.Name,
                    PluralValue = t.Name.EndsWith("s") ? t.Name : t.Name + "s",
                    IndefiniteArticle = "AEIOUaeiou".IndexOf(t.Name.Length > 0 ? t.Name[0] : 'x') >= 0 ? "an" : "a"
                }).ToList();
        }

        private static NomenclatureModel Find(string key)
        {
            string value;
            if (!CoreDataStore.GetSection("Nomenclature").TryGetValue(key, out value))
            {
                return null;
            }
            string[] values = value.Split(',').Select(v => v.Trim()).ToArray();
            return new NomenclatureModel { Value = values[0], PluralValue = values[1], IndefiniteArticle = values[2] };
        }
    }
}
