using System.Collections.Generic;
using System.Linq;

namespace SoldeTo.Util
{
    /// <summary>
    /// The enclosure wordings a pane offers: singular ones for one enclosure, plural for more, the
    /// first of each as default, and all of them after a blank "none" entry.
    /// </summary>
    public class EnclosureSettings
    {
        public List<string> SingularValues { get; set; } = new List<string>();
        public List<string> PluralValues { get; set; } = new List<string>();
        public string DefaultSingular => SingularValues.FirstOrDefault();
        public string DefaultPlural => PluralValues.FirstOrDefault();
        public List<string> AllWithNone => new[] { string.Empty }.Concat(SingularValues).Concat(PluralValues).Distinct().ToList();
    }
}
