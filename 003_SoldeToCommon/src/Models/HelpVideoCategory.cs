/*
 * Groups help videos into named categories, and HelpVideoList holds those categories in a public
 * field rather than a property.
 */
using System.Collections.Generic;

namespace SoldeTo.Common.Models
{
    public class HelpVideoCategory
    {
        public string Name { get; set;}
        public List<HelpVideo> Videos { get; set;}
    }

    public class HelpVideoList
    {
        public List<HelpVideoCategory> Categories;
    }
}
