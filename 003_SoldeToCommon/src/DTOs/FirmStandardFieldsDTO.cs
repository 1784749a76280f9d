/*
 * Three-level structure: a StandardFieldsDTO holds groups, each group holds sub-group entries, and
 * each entry lists field names as strings.
 */
using System.Collections.Generic;

namespace SoldeTo.Common.DTOs
{
    /// <summary>
    /// Represents Firm standard fields.
    /// </summary>
    public class Field
    {
        public string SubGroup { get; set; }
        public List<string> Fields { get; set; }
    }

    public class Group
    {
        public string Name { get; set; }
        public List<Field> Fields { get; set; }
    }

    public class StandardFieldsDTO
    {
        public List<Group> Groups { get; set; }
    }
}
