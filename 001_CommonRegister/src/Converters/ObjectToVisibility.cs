/*
 * Converts a bound value to a Visibility for WPF bindings. With no parameter, any non-blank text
 * shows the element. With a parameter, the parameter is split on '|', and the element shows only
 * when the value's trimmed text equals one of the entries, ignoring case. ConvertBack is not
 * supported.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace CommonRegister.Converters
{
    class ObjectToVisibility : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var report = string.Empty;
            // Trimming makes a whitespace-only value count as empty, so it collapses when no
            // parameter is given.
            if (value != null) report = value.ToString().Trim();
            var visible = false;
            string[] conditions;
            try
            {
                if (parameter == null)
                {
                    return string.IsNullOrEmpty(report) ? Visibility.Collapsed : Visibility.Visible;
                }
                else
                {
                    // For example, the parameter "Open|Pending" with the value " pending " gives
                    // Visible. An empty segment, as in "A||B", matches a null or blank value.
                    conditions = parameter.ToString().Split('|');
                    visible = false;
                    for (var i = 0; i < conditions.Length; i++)
                    {
                        var con = conditions[i];
                        if (report.Equals(con, StringComparison.CurrentCultureIgnoreCase))
                        {
                            visible = true;
                            break;
                        }
                    }
                }
                return visible ? Visibility.Visible : Visibility.Collapsed;
            }
            catch
            {
                // Any exception while matching collapses the element instead of failing the
                // binding.
                return Visibility.Collapsed;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
