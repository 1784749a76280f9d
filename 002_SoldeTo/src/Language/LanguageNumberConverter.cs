/*
 * Converts values in one direction for WPF bindings: strings go through
 * LanguageManager.TranslateNumber, and any other value, null included, is returned unchanged.
 * ConvertBack always returns null.
 */
using SoldeTo.Common.Language;
using System;
using System.Windows.Data;

namespace SoldeTo.Language
{
    public class LanguageNumberConverter : IValueConverter
    {
        object IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is string)
            {
                return LanguageManager.TranslateNumber(value as string);
            }
            return value;
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
