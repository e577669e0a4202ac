/*
 * Chooses a Visibility from whether the bound value counts as empty, and the converter parameter
 * string picks the mapping. A null value, a false bool, or a value whose text is empty counts as
 * empty. Any other value counts as filled, so true counts as filled through its text "True".
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace CommonRegister.Converters
{
    internal class NullableToVisibilityConverter : IValueConverter
    {
        #region IValueConverter
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string stringValue = string.Empty;

            Visibility visibility = Visibility.Visible;

            string condition = parameter as string;
            // A false bool is treated as empty, so boolean flags work with the same parameter
            // modes as text.
            if (value is bool)
            {
                if (!(bool)value)
                {
                    stringValue = string.Empty;
                }
                else
                {
                    stringValue = value.ToString();
                }
            }
            else if (value != null)
            {
                stringValue = value.ToString();
            }

            // With NullOrEmpty, an empty value shows and a filled one collapses.
            if (condition == "NullOrEmpty")
            {
                if (string.IsNullOrEmpty(stringValue))
                {
                    visibility = Visibility.Visible;
                }
                else
                {
                    visibility = Visibility.Collapsed;
                }
            }
            else if (condition == "UnNullOrEmpty")
            {
                // Hidden rather than Collapsed keeps the element's layout space when the value is
                // empty.
                visibility = string.IsNullOrEmpty(stringValue) ?
                    Visibility.Hidden : Visibility.Visible;
            }
            else if (condition == "EmptyToVisible" || condition == "EmptyToVisibleElseHidden")
            {
                // Both parameter names map alike: an empty value shows, and a filled one is hidden
                // but keeps its space.
                visibility = string.IsNullOrEmpty(stringValue) ?
                    Visibility.Visible : Visibility.Hidden;
            }
            else
            {
                // For any other or a missing parameter, an empty value collapses and a filled one
                // shows.
                if (string.IsNullOrEmpty(stringValue))
                {
                    return Visibility.Collapsed;
                }
                else
                {
                    return Visibility.Visible;
                }
            }

            return visibility;

        }
                
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
        #endregion
    }
}
