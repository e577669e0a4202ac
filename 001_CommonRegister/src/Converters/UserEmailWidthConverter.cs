/*
 * Multi-binding converter that fits an address beside an id within a maximum width. It expects
 * seven values in a fixed order: address, id, margin, font family, font size, brush and maximum
 * width. Text is measured with FormattedText. When both strings plus the horizontal margin
 * overflow, the address is shortened and "..." is appended until everything fits.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace CommonRegister.Converters
{
    class UserEmailWidthConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // A wrong count or a missing address or id leaves the target unchanged.
            if (values == null || values.Length != 7) return Binding.DoNothing;
            if (values[0] == null || values[1] == null) return Binding.DoNothing;

            String address = values[0].ToString();
            String id = values[1].ToString();
            // Values 2, 4 and 6 are unboxed directly, so they must be a Thickness and two doubles.
            Thickness margin = (Thickness)values[2];
            double marginWidth = margin.Left + margin.Right;
            FontFamily fontFamily = values[3] as FontFamily;
            double fontSize = (double)values[4];
            Brush foreGround = values[5] as Brush;
            double maxWidth = (double)values[6];

            // An infinite or NaN width gives nothing to fit against, so the binding is left as it
            // is.
            if (double.IsInfinity(maxWidth) || double.IsNaN(maxWidth))
            {
                return Binding.DoNothing;
            }

            double adrWidth = MeasureText(address, fontFamily, fontSize, foreGround);
            double idWidth = MeasureText(id, fontFamily, fontSize, foreGround);
            if (adrWidth + idWidth + marginWidth <= maxWidth)
            {
                return address;
            }

            var ellipsisWidth = MeasureText("...", fontFamily, fontSize, Brushes.Black);
            // The loop starts two characters short of the full address and drops one character per
            // step, returning the longest prefix that fits with the ellipsis. For "abcdef" it
            // tries "abcd", then "abc", down to just "...". If nothing fits, the full address is
            // returned.
            for (var length = address.Length - 2; length >= 0; length--)
            {
                var partWidth = MeasureText(address.Substring(0, length), fontFamily, fontSize, Brushes.Black);
                if (partWidth + ellipsisWidth + idWidth + marginWidth <= maxWidth)
                {
                    return address.Substring(0, length) + "...";
                }
            }
            return address;
        }

        /// <summary>
        /// The width includes trailing whitespace, so a space at the cut point still counts.
        /// </summary>
        private static double MeasureText(string text, FontFamily fontFamily, double fontSize, Brush brush)
        {
            return new FormattedText(text, CultureInfo.InvariantCulture, FlowDirection.LeftToRight,
                new Typeface(fontFamily.ToString()), fontSize, brush).WidthIncludingTrailingWhitespace;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
