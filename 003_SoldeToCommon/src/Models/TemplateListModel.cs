/*
 * Lists a template by id, deriving its display name and extension whenever Name is set.
 */
using System.IO;
using System.Text.RegularExpressions;

namespace SoldeTo.Common.Models
{
	public class TemplateListModel
	{
		private string name;

		public int Id { get; set; }

		public string DisplayName { get; set; }

		public string Extension { get; set; }

		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
				// If Path throws, a regex removes a final dot plus 1 to 16 letters or digits
				// instead. Either way, "Report.v2.docx" gives DisplayName "Report.v2" and
				// Extension ".docx", though only the Path branch drops a folder prefix.
				try
				{
					DisplayName = Path.GetFileNameWithoutExtension(value);
					Extension = Path.GetExtension(value);
				}
				catch
				{
					string pattern = "\\.[a-zA-Z0-9]{1,16}$";
					DisplayName = Regex.Replace(value, pattern, "");
					Extension = Regex.Match(value, pattern).Value;
				}
			}
		}

		public int FormCollectionId { get; set; }

		public string FormCollectioName { get; set; }
	}
}
