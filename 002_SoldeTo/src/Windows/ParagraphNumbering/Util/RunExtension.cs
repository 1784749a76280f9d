using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace SoldeTo.Windows.ParagraphNumbering.Util {
	/// <summary>
	/// Strips weight, style and stretch words from the end of a font family name and turns them
	/// into the matching Run properties.
	/// </summary>
	public static class RunExtension {
		/// <summary>
		/// Every key starts with a space, so a word only matches when it stands as its own word at
		/// the end. "Arial Bold" matches; "Arialbold" does not.
		/// </summary>
		private static Dictionary<string, FontWeight> _dictFontWeights = new Dictionary<string, FontWeight> {
			{ " black", FontWeights.Black },
			{ " blk", FontWeights.Black },
			{ " bold", FontWeights.Bold },
			{ " demi", FontWeights.DemiBold },
			{ " demibold", FontWeights.DemiBold },
			{ " exlight", FontWeights.ExtraLight },
			{ " extbd", FontWeights.ExtraBold },
			{ " extlight", FontWeights.ExtraLight },
			{ " extlt", FontWeights.ExtraLight },
			{ " extra bold", FontWeights.ExtraBold },
			{ " extra light", FontWeights.ExtraLight },
			{ " extrablack", FontWeights.ExtraBlack },
			{ " extrabold", FontWeights.ExtraBold },
			{ " extralight", FontWeights.ExtraLight },
			{ " heavy", FontWeights.Heavy },
			{ " hvy", FontWeights.Heavy },
			{ " light", FontWeights.Light },
			{ " med", FontWeights.Medium },
			{ " medium", FontWeights.Medium },
			{ " sembd", FontWeights.SemiBold },
			{ " semibold", FontWeights.SemiBold },
			{ " semilight", FontWeights.Light },
			{ " thin", FontWeights.Thin },
			{ " ultra bold", FontWeights.UltraBold },
			{ " ultralight", FontWeights.UltraLight },
			{ " xbd", FontWeights.ExtraBold }
		};
		private static Dictionary<string, FontStretch> _dictFontStretches = new Dictionary<string, FontStretch> {
			{ " cond", FontStretches.Condensed },
			{ " condensed", FontStretches.Condensed },
			{ " expanded", FontStretches.Expanded },
			{ " extra condensed", FontStretches.ExtraCondensed },
			{ " extracondensed", FontStretches.ExtraCondensed },
			{ " extraexpanded", FontStretches.ExtraExpanded },
			{ " cd", FontStretches.Condensed },
			{ " semi condensed", FontStretches.SemiCondensed },
			{ " semiconde", FontStretches.SemiCondensed },
			{ " semiconden", FontStretches.SemiCondensed },
			{ " semicondensed", FontStretches.SemiCondensed },
			{ " semiexpanded", FontStretches.SemiExpanded },
			{ " ultracondensed", FontStretches.UltraCondensed },
			{ " ultraexpanded", FontStretches.UltraExpanded }
		};
		private static Dictionary<string, FontStyle> _dictFontStyles = new Dictionary<string, FontStyle> {
			{ " italic", FontStyles.Italic }
		};

		/// <summary>
		/// Find any of the keys from the dictionaries contained in the end of fontName of the run.
		/// The value is used to set the relative property and remove the key from fontName.
		/// Do this for as long as there are keys that apply.
		/// </summary>
		/// <param name="run">Run that it's fontname will be changed according to the dictionaries and changes its properties</param>
		public static void AdaptFontProperties(this Run run) {
			// The full family name is used here, so a name holding several families is checked
			// only at its end.
			string fontName = run.FontFamily.ToString();

			var listWeight = _dictFontWeights.Keys.ToList();
			var listStyle = _dictFontStyles.Keys.ToList();
			var listStretch = _dictFontStretches.Keys.ToList();

			var list = new List<string>(listWeight);
			list.AddRange(listStyle);
			list.AddRange(listStretch);

			bool weightFound = true, styleFound = true, stretchFound = true;
			// The loop repeats until one full pass strips nothing. This peels suffixes in any
			// order. For example, "Foo Bold Italic" loses " italic" in the first pass, and the
			// weight step in the second pass then finds " bold", leaving "Foo".
			do {
				weightFound = stretchFound = styleFound = true;

				// WEIGHTS
				var keyWeight = _dictFontWeights.Where(font => fontName.EndsWith(font.Key, true, CultureInfo.InvariantCulture));
				// Matching ignores case and uses the invariant culture, so "BOLD" and "bold"
				// behave the same.
				if (keyWeight.Any()) {
					// this returns the value from the one with the longest name which is important so that bold does not always override extra bold for example
					var fontWeight = keyWeight.OrderByDescending(font => font.Key.Length).First();
					run.FontWeight = fontWeight.Value;
					// The matched key is removed from the end by its length. This works because
					// EndsWith confirmed that the suffix is there, whatever its case.
					fontName = fontName.Remove(fontName.Length - fontWeight.Key.Length, fontWeight.Key.Length);

					listWeight.Clear();
					var newList = new List<string>(listStyle);
					newList.AddRange(listStretch);
				} else { weightFound = false; }

				// STYLES
				var keyStyle = _dictFontStyles.Where(font => fontName.EndsWith(font.Key, true, CultureInfo.InvariantCulture));
				if (keyStyle.Any()) {
					var fontStyle = keyStyle.OrderByDescending(font => font.Key.Length).First();
					run.FontStyle = fontStyle.Value;
					fontName = fontName.Remove(fontName.Length - fontStyle.Key.Length, fontStyle.Key.Length);

					listStyle.Clear();
					var newList = new List<string>(listWeight);
					newList.AddRange(listStretch);
				} else { styleFound = false; }

				// STRETCHES
				var keyStretch = _dictFontStretches.Where(font => fontName.EndsWith(font.Key, true, CultureInfo.InvariantCulture));
				// Stretch runs after weight and style in the same pass. A name ending in " Cond
				// Bold" therefore loses both words in one pass.
				if (keyStretch.Any()) {
					var fontStretch = keyStretch.OrderByDescending(font => font.Key.Length).First();
					run.FontStretch = fontStretch.Value;
					fontName = fontName.Remove(fontName.Length - fontStretch.Key.Length, fontStretch.Key.Length);

					listStretch.Clear();
					var newList = new List<string>(listWeight);
					newList.AddRange(listStyle);
				} else { stretchFound = false; }
			} while (weightFound || styleFound || stretchFound);

			// set the new font without 'Bold' or 'Italic' or others in the name
			run.FontFamily = new FontFamily(fontName);
		}
	}
}
