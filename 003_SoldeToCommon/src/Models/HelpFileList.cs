/*
 * Keeps two help file lists, List and a separate ListFrench.
 */
using System.Collections.Generic;

namespace SoldeTo.Common.Models
{
    public class HelpFileList
    {
        public List<HelpFile> List { get; set; }

        public List<HelpFile> ListFrench { get; set; }
    }
}
