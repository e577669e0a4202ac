/*
 * Turns a Unix timestamp in seconds into a yyyy-MM-dd date string for display. A missing,
 * unparsable or zero value yields the localized unlimited text. A past date yields the localized
 * expired text unless a converter parameter is supplied.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace CommonRegister.Converters
{
    /// <summary>
    /// 时间戳转换成日期
    /// </summary>
    public class ExpiredTimeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            ulong timestamp = 0;
            if (value != null)
            {
                ulong.TryParse(value.ToString(), out timestamp);
            }
            if (timestamp == 0)
            {
                return (Application.Current).TryFindResource("Key_Unlimited").ToString();
            }
            // Local time of the epoch; for example, 86400 adds one day and gives 1970-01-02.
            DateTime time = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            time = time.AddSeconds(timestamp);
            // Any non-null parameter skips the expired check, so past dates still show as dates.
            if (DateTime.Now > time && parameter == null)
            {
                return (Application.Current).TryFindResource("Key_Expired").ToString();
            }
            return time.ToString("yyyy-MM-dd");
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
