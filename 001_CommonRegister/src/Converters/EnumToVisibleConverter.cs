/*
 * Maps a bound RegisterState value to a Visibility for one-way WPF binding. The element is shown
 * only when both the bound value and the converter parameter parse to the same RegisterState. A
 * null value, empty text or unparsable text collapses it, as does a parameter that parses to a
 * different state.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using CommonRegister.Helpers;
using CommonRegister.HelpersInternal;

namespace CommonRegister.Converters
{
    class EnumToVisibleConverter : IValueConverter
    {
        #region IValueConverter

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            RegisterState registerState;
            if (value == null || string.IsNullOrEmpty(value.ToString()))
            {
                return Visibility.Collapsed;
            }

            registerState = RegisterState.None;
            // Enum.TryParse accepts member names and numeric text alike, so either form of the
            // bound value can match the parameter.
            if (!Enum.TryParse(value.ToString(), out registerState))
            {
                return Visibility.Collapsed;
            }

            RegisterState enumParmeter = RegisterState.None;
            // The parameter uses the same parsing rules, so XAML can name the target state as
            // plain text such as a member name.
            if(Enum.TryParse(parameter.ToString(),out enumParmeter))
            {
                if (enumParmeter != registerState)
                {
                    return Visibility.Collapsed;
                }
                else
                {
                    return Visibility.Visible;
                }
            }
            else
            {
                return Visibility.Collapsed;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion IValueConverter
    }
}
