using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace SoldeTo.Common.DTOs
{
    public partial class AuthorAddressDTO
    {
        /// <summary>
        /// The office's name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The address as written under a name: street lines, "City Province  PostalCode", country;
        /// empty parts left out.
        /// </summary>
        [JsonIgnore]
        public List<string> LinesFormat
        {
            get
            {
                string cityLine = string.Join(" ", new[] { City, Province }.Where(x => !string.IsNullOrWhiteSpace(x)));
                if (!string.IsNullOrWhiteSpace(PostalCode))
                {
                    cityLine = cityLine.Length > 0 ? cityLine + "  " + PostalCode : PostalCode;
                }
                return new[] { Address1, Address2, cityLine, Country }.Where(x => !string.IsNullOrWhiteSpace(x)).ToList();
            }
        }
    }
}
