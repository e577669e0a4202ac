/*
 * Turns a LogonAuthData into a localized permission summary. With the marker parameter it
 * describes used counts through UsedInfo, and otherwise it describes totals through TotalInfo.
 * Both paths fill format strings from ViewHelper.GetResource with counts of PCs and devices.
 * ConvertBack is not supported.
 */
using CommonRegister.HelpersInternal;
using CommonRegister.Models.HttpJsons;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace CommonRegister.Converters
{
    class PermissionInfoConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null) return null;

            // The parameter is upper-cased before comparing, so the marker matches in any letter
            // case. A missing or different parameter selects the totals text.
            if (parameter == null || parameter.ToString().ToUpper() != "HHH55D0A_5D00_4FF7_8AB7_A62D89844791")
            {
                // A value that is not a LogonAuthData yields null on either path.
                return value is LogonAuthData ? TotalInfo(value as LogonAuthData) : null;
            }
            else
            {
                var data = value as LogonAuthData;
                if (data == null)
                    return null;
                else
                {
                    return UsedInfo(data);
                }
            }
        }

        private string UsedInfo(LogonAuthData data)
        {
            var allowPcs = data.total_pcs;
            var allowEqpt = data.total_devices;
            var usedEqpt = data.used_devices;
            var usedPcs = data.used_pcs;
            // A device total of zero or less reports only PC usage. Otherwise the device-and-PC
            // format gets used devices first and used PCs second.
            if (allowEqpt <= 0)
            {
                return string.Format(ViewHelper.GetResource("HasUsedPc"), usedPcs);
            }
            else
            {
                return string.Format(
                    ViewHelper.GetResource("HasUsedPerm"),
                    usedEqpt,
                    usedPcs);
            }
        }

        private string TotalInfo(LogonAuthData data)
        {
            int allowPcs = data.total_pcs;
            int allowEqpt = data.total_devices;
            string limitless = ViewHelper.GetResource("Limitless");
            ViewHelper.GetResource("OnlyRegistUser");
            // Four cases by totals. Both positive, for example 3 devices and 5 PCs, fills
            // "HasUsedPerm" with 3 and 5. PCs only fills "HasUsedPc". Devices only gives the
            // device permission text followed by a fixed string and the "Limitless" text. Neither
            // gives "Limitless" alone.
            if (allowPcs > 0)
            {
                if (allowEqpt > 0)
                {
                    return string.Format(ViewHelper.GetResource("HasUsedPerm"), allowEqpt, allowPcs);
                }
                else
                {
                    return string.Format(ViewHelper.GetResource("HasUsedPc"), allowPcs);
                }
            }
            else
            {
                if (allowEqpt > 0)
                {
                    return string.Format(ViewHelper.GetResource("PermissionOfUsingServices"), allowEqpt) + "_5EA073F0_6B93_412D_B7BC_0F6A3D3B4BF6" + limitless;
                }
                else
                {
                    return limitless;
                }
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
