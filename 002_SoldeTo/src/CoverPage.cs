using Microsoft.Office.Interop.Word;
using System.Runtime.InteropServices.WindowsRuntime;

namespace SoldeTo
{
    /// <summary>
    /// Describes a cover page.
    /// </summary>
    public class CoverPage
    {
        /// <summary>
        /// Gets or sets the type of the cover page.
        /// </summary>
        /// <value>
        /// The type of the cover page.
        /// </value>
        public CoverPageType CoverPageType { get; set; }
        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>
        /// The title.
        /// </value>
        public string Title { get; set; }
        /// <summary>
        /// Gets or sets the nr of parties.
        /// </summary>
        /// <value>
        /// The nr of parties.
        /// </value>
        public int NrOfParties { get; set; }
    }
}
