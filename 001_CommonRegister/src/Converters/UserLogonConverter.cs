/*
 * Picks the header content for the logon area from a bound bool. True yields
 * ResourceDictionaryHelper.LogonHeader and false yields NoLogonHeader. The result is null when the
 * chosen header is not set.
 */
using System;
using System.Globalization;
using System.Net.Mail;
using System.Windows.Data;
using CommonRegister.Helpers;

namespace CommonRegister.Converters
{
    class UserLogonConverter : IValueConverter
    {
        #region IValueConverter

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            object result = null;
            // The cast needs a boxed bool, so a null or non-bool value throws instead of falling
            // to the no-logon branch.
            if ((bool)value)
            {
                if (ResourceDictionaryHelper.LogonHeader != null)
                {
                    result = ResourceDictionaryHelper.LogonHeader;
                }
            }
            else
            {
                if (ResourceDictionaryHelper.NoLogonHeader != null)
                {
                    result = ResourceDictionaryHelper.NoLogonHeader;
                }
            }
            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion IValueConverter
    }
}
