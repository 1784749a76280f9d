/*
 * Number formats: digits, upper or lower letters, upper or lower Roman numerals.
 */
namespace SoldeTo.Windows
{
    public enum SequentialNumberFormat
    {
        Numeric,
        AlphaUpper,
        AlphaLower,
        RomanUpper,
        RomanLower
    }
}
