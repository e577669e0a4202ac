/*
 * Shows an element only for the CanRegister and RegisterSuccess registration states. Every other
 * named state collapses it, and so does any value outside the listed cases.
 */
using System;
using System.Windows;
using System.Windows.Data;
using CommonRegister.HelpersInternal;

namespace CommonRegister.Converters
{

    internal class StateTovisibilityConverter : IValueConverter
    {

        #region IValueConverter

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The unboxing cast needs value to be a boxed RegisterState or its exact underlying
            // type. A null or string value throws here instead of reaching default.
            switch ((RegisterState)value)
            {
                case RegisterState.None:
                    return Visibility.Collapsed;

                case RegisterState.CanRegister:
                    return Visibility.Visible;

                case RegisterState.IsRegisting:
                    return Visibility.Collapsed;

                case RegisterState.RegisterSuccess:
                    return Visibility.Visible;

                case RegisterState.RegisterOutOffNetWork:
                    return Visibility.Collapsed;

                case RegisterState.RegisterFailed:
                    return Visibility.Collapsed;

                case RegisterState.BlackOrWithOutAccount:
                    return Visibility.Collapsed;

                // Numeric values with no named member land here and collapse.
                default:
                    return Visibility.Collapsed;
            }
        }
                
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion IValueConverter
    }
}
