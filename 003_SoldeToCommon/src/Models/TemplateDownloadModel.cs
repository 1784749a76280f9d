/*
 * Bundles an open Word document with its pane data and a template path.
 */
using SoldeTo.Common.DTOs;
using Microsoft.Office.Interop.Word;

namespace SoldeTo.Common.Models
{
	public class TemplateDownloadModel
	{
		public Document Document { get; set; }

		public PaneDTO PaneDTO { get; set; }

		public string TemplatePath { get; set; }
	}
}
