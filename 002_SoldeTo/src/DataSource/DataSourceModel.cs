using System.Collections.Generic;
using System.Linq;
using SoldeTo.Common.DTOs;

namespace SoldeTo.DataSource
{
    /// <summary>
    /// A matter of the firm's matter database, as listed for choosing and then loaded.
    /// </summary>
    public class Matter
    {
        public string Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string ClientName { get; set; }
    }

    /// <summary>
    /// What a data source read for a matter: the pane's fields and the mapped custom fields.
    /// </summary>
    public class DataSourceValues
    {
        public PaneDTO PaneDTO { get; set; }
        public Dictionary<string, string> CustomFields { get; set; }
    }

    public interface IDataSource
    {
        DataSourceValues GetValues(Matter matter, PaneDTO paneDTO);
        List<Matter> LoadMatters(string filter);
    }

    /// <summary>
    /// How a matter database is read: the SQL listing matters (##FILTER## marks the search text),
    /// the columns of that list, and the groups of pane fields read per matter.
    /// </summary>
    public class DataSourceMappingDTO
    {
        public string MatterListSql { get; set; }
        public string MatterIdColumn { get; set; }
        public string MatterCodeColumn { get; set; }
        public string MatterNameColumn { get; set; }
        public string MatterClientNameColumn { get; set; }
        public string MatterDescriptionColumn { get; set; }
        public List<DataSourceMappingGroupDTO> Groups { get; set; }
    }

    /// <summary>
    /// One query per matter (##MATTERID## marks the matter id); FieldColumns maps field names to
    /// the query's columns, Type names a DSGroupTypes value.
    /// </summary>
    public class DataSourceMappingGroupDTO
    {
        public string Type { get; set; }
        public string Sql { get; set; }
        public Dictionary<string, string> FieldColumns { get; set; }
    }

    public abstract class BaseConnector
    {
        /// <summary>
        /// The text with each @name replaced by its parameter's value, longest names first so
        /// @id does not eat into @idx.
        /// </summary>
        protected string ReplaceParameters(string text, Dictionary<string, string> parameters)
        {
            if (text == null || parameters == null) return text;
            foreach (var parameter in parameters.OrderByDescending(p => p.Key.Length))
            {
                string name = parameter.Key.StartsWith("@") ? parameter.Key : "@" + parameter.Key;
                text = text.Replace(name, parameter.Value);
            }
            return text;
        }
    }
}
