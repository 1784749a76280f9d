// Stands in for the core's NomenclatureDirector: the firm's words for the nomenclature tokens of 004
// (NomenclatureTokens), site-wide or per project module, from the [Nomenclature] section of
// InterActionCore.data.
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

        /// <summary>
        /// The words of the project modules (a module's own type name; id and project type id: the module number),
        /// of the project roles (id: the role, project type id: each module the role is for) and of the project
        /// constants (project type id: the constant's type).
        /// </summary>
        public List<NomenclatureModel> FindProjectNomenclature(ProjectNomenclatureSearchCriteriaModel searchCriteria)
        {
            List<ProjectTypeModel> modules = ProjectReferenceData.Types.Where(t => t.ParentId == null).ToList();
            IEnumerable<NomenclatureModel> all = modules.Select(t => Word(new DomainId(t.Module.Id), new DomainId(t.Module.Id), NomenclatureType.ProjectModule, t.Name, null))
                .Concat(ProjectReferenceData.Roles.SelectMany(r => modules.Where(t => r.Item2 == null || t.Id == r.Item2)
                    .Select(t => Word(r.Item1.Id, new DomainId(t.Module.Id), NomenclatureType.ProjectRoleType, r.Item1.Name, r.Item1.PluralName))))
                .Concat(ProjectReferenceData.Constants.Select(c => Word(c.Id, c.ProjectTypeId, NomenclatureType.ProjectConstant, c.ConstantLabel, null)));
            return all.Where(n => (searchCriteria.Id == null || n.Id == searchCriteria.Id) && (searchCriteria.ProjectTypeId == null || n.ProjectTypeId == searchCriteria.ProjectTypeId)
                && (searchCriteria.NomenclatureType == null || n.NomenclatureType == searchCriteria.NomenclatureType)).ToList();
        }

        private static NomenclatureModel Word(DomainId id, DomainId projectTypeId, NomenclatureType type, string name, string plural)
        {
            return new NomenclatureModel
            {
                Id = id,
                ProjectTypeId = projectTypeId,
                NomenclatureType = type,
                Value = name,
                PluralValue = plural ?? PluralOf(name),
                IndefiniteArticle = "AEIOUaeiou".IndexOf(name.Length > 0 ? name[0] : 'x') >= 0 ? "an" : "a"
            };
        }

        /// <summary>The plural the [Nomenclature] rows give the word; else the word with an "s".</summary>
        private static string PluralOf(string name)
        {
            string[] row = CoreDataStore.GetSection("Nomenclature").Values.Select(v => v.Split(',').Select(p => p.Trim()).ToArray()).FirstOrDefault(v => v[0] == name);
            return row != null ? row[1] : (name.EndsWith("s") ? name : name + "s");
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
