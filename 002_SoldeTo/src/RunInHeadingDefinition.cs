using Microsoft.Office.Interop.Word;
using Newtonsoft.Json;
using SoldeTo.Util;
using SoldeTo.Windows.RunInHeading;
using System.ComponentModel;
using System.Text;

namespace SoldeTo
{
	public abstract partial class RunInHeadingDefinition : INotifyPropertyChanged
	{
		private bool isChanged = false;
		private string font;
		private int size;
		private bool bold;
		private bool italic;
		private bool underline;
		private bool allCaps;
		private bool smallCaps;
		private string endsWith;
		private bool useDefault = false;
		private RunInHeadingDefinition baseStyle = null;
		public event PropertyChangedEventHandler PropertyChanged;
		protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
		{
			this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
		public string StyleName { get; set; }
		/// <summary>
		/// Setting true recomputes the flag against the base style, and setting false always clears
		/// it; either way only IsChanged is announced.
		/// </summary>
		public bool IsChanged
		{
			get { return this.isChanged; }
			set
			{
				if (value)
				{
					// Font, Size and the five style flags are compared; EndsWith and UseDefault
					// never count toward a difference.
					if (this.BaseStyle != null)
					{
						this.isChanged = this.AllCaps == BaseStyle.AllCaps &&
							this.Bold == BaseStyle.Bold &&
							this.Font == BaseStyle.Font &&
							this.Italic == BaseStyle.Italic &&
							this.Size == BaseStyle.Size &&
							this.SmallCaps == BaseStyle.SmallCaps &&
							this.Underline == BaseStyle.Underline &&
							this.SmallCaps == BaseStyle.SmallCaps ? false : true;
					}
					else
					{
						// With no base style, any edit counts as a change.
						this.isChanged = true;
					}
				}
				else
				{
					this.isChanged = false;
				}
				OnPropertyChanged(nameof(this.IsChanged));
			}
		}
		/// <summary>
		/// Every setter here raises PropertyChanged only for IsChanged, never under its own name,
		/// so bindings to the value itself are not refreshed.
		/// </summary>
		public string Font
		{
			get => this.font;
			set
			{
				this.font = value;
				this.IsChanged = true;
			}
		}

		public int Size
		{
			get => this.size;
			set
			{
				this.size = value;
				this.IsChanged = true;
			}
		}

		public bool Bold
		{
			get => this.bold;
			set
			{
				this.bold = value;
				this.IsChanged = true;
			}
		}

		public bool Italic
		{
			get => this.italic;
			set
			{
				this.italic = value;
				this.IsChanged = true;
			}
		}

		public bool Underline
		{
			get => this.underline;
			set
			{
				this.underline = value;
				this.IsChanged = true;
			}
		}

		public bool AllCaps
		{
			get => this.allCaps;
			set
			{
				this.allCaps = value;
				this.IsChanged = true;
			}
		}

		public bool SmallCaps
		{
			get => this.smallCaps;
			set
			{
				this.smallCaps = value;
				this.IsChanged = true;
			}
		}

		public string EndsWith
		{
			get => this.endsWith;
			set
			{
				this.endsWith = value;
				this.IsChanged = true;
			}
		}

		public bool UseDefault
		{
			get => this.useDefault;
			set
			{
				this.useDefault = value;
				this.IsChanged = true;
			}
		}

		public int OutlineLevel { get; set; }

		[JsonIgnore]
		protected RunInHeadingDefinition BaseStyle { get => this.baseStyle; set => this.baseStyle = value; }

		/// <summary>
		/// Whether the ending mark (EndsWith) belongs to the heading part.
		/// </summary>
		public bool IncludeEndsWith { get; set; }

		protected abstract bool IsDifferentThanBaseStyle();

		protected virtual RunInHeadingDefinition GetBaseStyle()
		{
			return BaseStyle;
		}

		public abstract bool HasRunInHeadingApplied(Paragraph paragraph);

		public abstract void ApplyRunInHeading(Paragraph paragraph);

		public abstract void RemoveRunInHeading(Paragraph paragraph);

		public abstract bool ContainsEndsWith(Paragraph paragraph);

		/// <summary>
		/// The ending mark as a wildcard search text: wildcard characters escaped, and each quote
		/// matching its straight and typographic forms.
		/// </summary>
		protected static string ReplaceQuotationMarkForRangeFind(string endsWith)
		{
			var builder = new StringBuilder();
			foreach (char c in endsWith ?? string.Empty)
			{
				switch (c)
				{
					case '"':
					case '\u201C':
					case '\u201D':
						builder.Append("[\"\u201C\u201D]");
						break;
					case '\'':
					case '\u2018':
					case '\u2019':
						builder.Append("['\u2018\u2019]");
						break;
					case '(':
					case ')':
					case '[':
					case ']':
					case '{':
					case '}':
					case '<':
					case '>':
					case '?':
					case '*':
					case '@':
					case '!':
					case '\\':
						builder.Append('\\').Append(c);
						break;
					default:
						builder.Append(c);
						break;
				}
			}
			return builder.ToString();
		}

		/// <summary>
		/// The outline level (1 to 9) of the active document's style, 0 for body text or an unknown
		/// style.
		/// </summary>
		protected static int GetOutlineLeveOFStyle(string styleName)
		{
			foreach (Style style in ThisAddIn.Instance.Application.ActiveDocument.Styles)
			{
				if (style.NameLocal == styleName)
				{
					int level = (int)style.ParagraphFormat.OutlineLevel;
					return level >= 1 && level <= 9 ? level : 0;
				}
			}
			return 0;
		}

		/// <summary>
		/// Whether the firm makes run-in headings with style separators (setting
		/// RunInHeadingsUseStyleSeparators, section Styles) rather than TC fields; here, outside
		/// the window, so that the definitions run without it.
		/// </summary>
		internal static bool IsUsingStyleSeparators => SettingsManager.GetSettingAsBool("RunInHeadingsUseStyleSeparators", "Styles", false);

		/// <summary>
		/// A new definition for a style of the active document, of the kind in use: style
		/// separators, or TC fields whose font starts as the style's own, kept as the base style.
		/// </summary>
		internal static RunInHeadingDefinition CreateNewObject(string styleName)
		{
			if (IsUsingStyleSeparators)
				return StyleSeparatorRunInHeadingDefinition.CreateNewObject(styleName);

			object name = styleName;
			Font font = ThisAddIn.Instance.Application.ActiveDocument.Styles[name].Font;
			TCFieldRunInHeadingDefinition FromStyle() => new TCFieldRunInHeadingDefinition
			{
				StyleName = styleName,
				Font = font.Name,
				Size = (int)font.Size,
				Bold = font.Bold != 0,
				Italic = font.Italic != 0,
				Underline = font.Underline != WdUnderline.wdUnderlineNone,
				AllCaps = font.AllCaps != 0,
				SmallCaps = font.SmallCaps != 0,
				EndsWith = SettingsManager.GetSetting("RunInHeadingEndsWith", "Styles", ". "),
				OutlineLevel = GetOutlineLeveOFStyle(styleName)
			};
			var definition = FromStyle();
			definition.BaseStyle = FromStyle();
			definition.IsChanged = false;
			return definition;
		}
	}
}
