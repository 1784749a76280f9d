using System.Collections.Generic;

namespace SoldeTo.Windows.WordDa.Library
{
    /// <summary>
    /// A clause library document of the firm.
    /// </summary>
    public class ClauseLibrary
    {
        public int Id { get; set; }
        public string FileName { get; set; }
    }

    /// <summary>
    /// A heading of a clause library with its clauses; groups of deeper levels nest in it.
    /// </summary>
    public class ClauseGroup
    {
        public ClauseGroup(string id, int level)
        {
            Id = id;
            Level = level;
        }

        /// <summary>
        /// The heading's text, which names the group.
        /// </summary>
        public string Id { get; set; }
        public int Level { get; set; }
        public List<Clause> Clauses { get; set; } = new List<Clause>();
        public List<ClauseGroup> NestedClauseGroups { get; set; }
    }

    /// <summary>
    /// One clause: its title and its content as WordprocessingML.
    /// </summary>
    public class Clause
    {
        public Clause(string name, string xmlContent)
        {
            Name = name;
            XmlContent = xmlContent;
        }

        public string Name { get; set; }
        public string XmlContent { get; set; }
    }
}
