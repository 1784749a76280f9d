using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace SoldeTo.Common.DTOs
{
    /// <summary>
    /// An office address (location) of a company or author.
    /// </summary>
    public class AuthorAddressDTO
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public bool IsDefault { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string Province { get; set; }
        public string PostalCode { get; set; }
        public string Country { get; set; }
        public string Phone { get; set; }
        public string Fax { get; set; }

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
