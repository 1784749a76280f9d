/*
 * Groups settings into named sections, each holding its own string key/value pairs.
 */
using System.Collections.Generic;

namespace SoldeTo.Common.DTO
{
    public class SettingDTO
    {
        public List<Section> Sections { get; set; }
    }

    public class Section
    {
        public string SectionName { get; set; }
        /// <summary>
        /// Keys are unique within one section, but the same key can appear in different sections.
        /// </summary>
        public Dictionary<string, string> KeyValues { get; set; }
    }
}
