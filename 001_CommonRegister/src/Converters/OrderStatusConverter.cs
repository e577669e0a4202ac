/*
 * Maps a numeric order status code to a localized display string looked up through
 * ViewHelper.GetResource. A null value gives an empty string, and ConvertBack gives null.
 */
using CommonRegister.HelpersInternal;
using System;
using System.Globalization;
using System.Windows.Data;

namespace CommonRegister.Converters
{
    class OrderStatusConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                // A value that does not parse leaves code at 0, so it falls through to the default
                // text like any unlisted code.
                int.TryParse(value.ToString(), out int code);
                // Codes 1, 8 and 9 share one text, 2 to 4 share another, and 5 gets the activated
                // text. For example, code 7 returns the "OrderStatus4" resource.
                switch (code)
                {
                    case 1:
                    case 8:
                    case 9:
                        return ViewHelper.GetResource("OrderStatus1");
                    case 2:
                    case 3:
                    case 4:
                        return ViewHelper.GetResource("OrderStatus2");
                    case 5:
                        return ViewHelper.GetResource("Already_Activated");
                }
                return ViewHelper.GetResource("OrderStatus4");
            }
            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
