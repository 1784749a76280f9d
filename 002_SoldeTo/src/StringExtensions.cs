using System.Globalization;
using System.Text;

namespace SoldeTo
{
    public static class StringExtensions
    {
        /// <summary>
        /// The text without accents ("é" becomes "e"), for comparing names as typed.
        /// </summary>
        public static string RemoveDiacritics(this string text)
        {
            var builder = new StringBuilder();
            foreach (char c in (text ?? string.Empty).Normalize(NormalizationForm.FormD))
            {
                if (CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark) builder.Append(c);
            }
            return builder.ToString().Normalize(NormalizationForm.FormC);
        }
    }
}
