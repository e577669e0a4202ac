/*
 * Holds process-wide static flags, cached strings and service ports, and offers stateless helpers
 * the rest of the program calls directly. InitData resets the per-session values. The other
 * helpers cover WPF resource swapping, colour parsing with a white fallback, reading JSON files,
 * building query strings and API URLs, reading a top-level JSON key, and building a short machine
 * description from WMI. Most helpers catch their own exceptions and report them through LogProt,
 * so a caller gets a fallback value instead of an exception. When LogProt is unset, those errors
 * pass without any record.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;
using System.Windows;
using System.Windows.Media;
using SyteTra;
using TS.Base;

namespace IxdeNia.Helpers.Context
{
    /// <summary>
    ///     辅助事件
    /// </summary>
    internal class AidedBase
    {
        /// <summary>
        ///     最大备件
        /// </summary>
        public static int ProductMinPid { get; set; } = 0;

        public static bool ComboIsCheckedType { get; set; } = false;

        /// <summary>
        ///     Enable Agree
        /// </summary>
        public static bool AcceptTerms { get; set; } = true;

        /// <summary>
        ///     测试
        /// </summary>
        public static bool ApiIsTest { get; set; } = false;

        /// <summary>
        ///     辅助-是否验证身份证验证
        /// </summary>
        public static bool IsClickVerifyCode { get; set; } = false;

        /// <summary>
        ///     验证验证码后GA接口信息
        /// </summary>
        public static string HttpComboGA { get; set; }

        /// <summary>
        ///     旧流程 手机号
        /// </summary>
        public static string OldPhone { get; set; } = "";

        /// <summary>
        ///     旧流程 优惠Code
        /// </summary>
        public static string OldDiscount { get; set; } = "";

        /// <summary>
        ///     商品列表起始边距, the product strip opens at its first page
        /// </summary>
        public static Thickness CurrentGoodsMargin => new Thickness(0, 0, 0, 0);

        /// <summary>
        ///     商品列表起始页 (index of the first page dot)
        /// </summary>
        public static int CurrentGoodsPage { get; set; } = 0;

        /// <summary>
        /// 写入 log 對象
        /// </summary>
        internal static ILogBase LogProt { get; set; }

        /// <summary>
        /// GA 行為紀錄 對象
        /// </summary>
        internal static IGABase GABasePort { get; set; }

        /// <summary>
        /// 相關購機接口
        /// </summary>
        internal static Services.IRegisters RegistersPort { get; set; }

        /// <summary>
        /// 緩存相關開關狀態
        /// </summary>
        internal static Dictionary<string, string> OldParamenter { get; set; }

        /// <summary>
        ///     初始化基础数据
        /// </summary>
        internal static void InitData()
        {
            try
            {
                IsClickVerifyCode = false;
                // A fresh dictionary instance is assigned rather than cleared, so any code still
                // holding the previous instance keeps its old entries.
                OldParamenter = new Dictionary<string, string>();
                string empty = string.Empty;

                OldDiscount = empty;
                OldPhone = empty;

                HttpComboGA = empty;
            }
            catch (Exception ex)
            {
                // Uses the null-conditional call, so a failure before a logger is assigned is
                // silently dropped.
                LogProt?.Error("InitData => ", ex);
            }
        }

        /// <summary>
        ///     重置集合Make样式
        /// </summary>
        /// <param name="resourceKey"></param>
        /// <param name="resourceValue"></param>
        internal static void ResetResource(string resourceKey, object resourceValue)
        {
            try
            {
                ResourceDictionary resource = Application.Current.Resources;
                // The remove and set are bracketed by BeginInit and EndInit so the dictionary
                // handles them as one initialization pass.
                resource.BeginInit();
                // Any existing entry is removed first and then the key is assigned again, so the
                // new object fully replaces the old one under the same key.
                if (resource.Contains(resourceKey)) resource.Remove(resourceKey);
                resource[resourceKey] = resourceValue;
                resource.EndInit();
            }
            catch (Exception ex)
            {
                LogProt?.Error("ResetResource => ", ex);
            }
        }

        /// <summary>
        ///     获取颜色
        /// </summary>
        /// <param name="color">颜色色值, #ffffff</param>
        /// <returns></returns>
        internal static System.Windows.Media.SolidColorBrush GetColorBrush(string color)
        {
            System.Windows.Media.BrushConverter converter = new System.Windows.Media.BrushConverter();
            // The white brush is built before the try block, so a null or unparsable string such
            // as "#zz" falls through the catch and returns white.
            System.Windows.Media.SolidColorBrush brush = (System.Windows.Media.SolidColorBrush)converter.ConvertFromString("#ffffff");
            try
            {
                brush = (System.Windows.Media.SolidColorBrush)converter.ConvertFromString(color);
            }
            catch (Exception ex)
            {
                LogProt?.Error("GetColorBrush => ", ex);
            }

            return brush;
        }

        /// <summary>
        ///     获取颜色
        /// </summary>
        /// <param name="color">颜色色值, #ffffff</param>
        /// <returns></returns>
        internal static System.Windows.Media.Color GetStrColor(string color)
        {
            // Like GetColorBrush, white is set first so any parse failure returns white instead of
            // throwing.
            System.Windows.Media.Color fontColor = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#ffffff");
            try
            {
                fontColor = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(color);
            }
            catch (Exception ex)
            {
                LogProt?.Error("GetStrColor => ", ex);
            }
            return fontColor;
        }

        /// <summary>
        ///     读取 JOSN 文件
        /// </summary>
        /// <typeparam name="T"></typeparam>
        public static T ReadJson<T>(string jsonName)
        {
            // The path is resolved against the application's base directory, not the working
            // directory. JSON nulls are skipped, so those members keep their defaults. There is no
            // catch here, so a missing file or malformed JSON throws to the caller.
            return JsonConvert.DeserializeObject<T>(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, jsonName)), new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
        }

        /// <summary>
        ///     拼接各個GET參數為QueryString形式 key=value&key2=value2
        /// </summary>
        /// <param name="pairs"></param>
        /// <returns></returns>
        internal static string GetHttpPatamenter(Dictionary<string, string> pairs)
        {
            // An empty dictionary yields an empty string with no leading "?". For {a:1, b:2}, the
            // loop gives "?a=1" and then "?a=1&b=2". Keys and values are inserted exactly as
            // given, in the dictionary's enumeration order.
            string parameter = string.Empty;
            if (pairs.Count > 0)
            {
                bool bFirstRecord = true;
                foreach (var pair in pairs)
                {
                    if (bFirstRecord)
                        parameter = "?" + pair.Key + "=" + pair.Value;
                    else
                        parameter = parameter + "&" + pair.Key + "=" + pair.Value;
                    bFirstRecord = false;
                }
            }
            return parameter;
        }

        /// <summary>
        ///     拼接http:apiHost后Url地址
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        internal static string GetHttpUrlStitch(string url)
        {
            // Plain concatenation onto PurchaseApi.HttpUrl; no separator is added or removed
            // between host and path.
            return PurchaseApi.HttpUrl + url;
        }

        /// <summary>
        ///     拼接http:apiHost后Url地址
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        internal static string GetHttpUrlStitchCommon(string url)
        {
            // Same as GetHttpUrlStitch but joins onto PurchaseApi.HttpUrlCommon.
            return PurchaseApi.HttpUrlCommon + url;
        }

        /// <summary>
        ///     Json中获取指定key对象
        /// </summary>
        /// <param name="json"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string ReadJsonObjectKey(string json, string key)
        {
            string value = string.Empty;
            try
            {
                if (string.IsNullOrEmpty(json)) return string.Empty;
                // Only the top-level properties of the parsed object are scanned, and the first
                // property named key wins. A nested object or array value comes back as its JSON
                // text via ToString. A missing key returns an empty string. Input that isn't a
                // JSON object makes the loop throw, and that is logged at Info level with an empty
                // result.
                dynamic dynamicResult = JsonConvert.DeserializeObject(json);
                foreach (dynamic childrenData in dynamicResult)
                {
                    if (childrenData.Name == key)
                    {
                        value = childrenData.Value.ToString();
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                LogProt?.Info("ReadJsonObjectKey => " + ex.Message);
            }
            return value;
        }

        /// <summary>
        ///     電腦系統 OS Version
        /// </summary>
        /// <returns></returns>
        public static string ComputerOS_Version()
        {
            string key = string.Empty;
            try
            {
                using (ManagementClass mc = new ManagementClass("Win32_OperatingSystem"))
                using (ManagementObjectCollection moc = mc.GetInstances())
                {
                    // WMI's Name reads like "Microsoft Windows 10 Pro|C:\WINDOWS|...". Splitting
                    // at '|' keeps the caption, and removing "Microsoft" leaves " Windows 10 Pro"
                    // with a leading space that ComputerInformation later trims. If there are
                    // several instances, the last one wins.
                    foreach (ManagementObject mo in moc) key = mo["Name"].ToString().Split('|')[0].Replace("Microsoft", "");
                }
            }
            catch
            {
                // Any WMI failure, including a missing Name, yields an empty string rather than an
                // exception.
                key = string.Empty;
            }
            return key;
        }

        /// <summary>
        ///     電腦型號
        /// </summary>
        /// <returns></returns>
        public static string ComputerNumber()
        {
            string key = string.Empty;
            try
            {
                using (var searcher = new ManagementObjectSearcher("select * from Win32_ComputerSystem"))
                using (var results = searcher.Get())
                    results.Cast<ManagementObject>().Select(x => x.GetPropertyValue("Manufacturer")).FirstOrDefault();
                // The returned key comes only from the OS bitness, "64" or "32"; if anything in
                // the try block throws, "client" is returned instead.
                key = Environment.Is64BitOperatingSystem ? "64" : "32";
            }
            catch
            {
                key = "client";
            }
            return key;
        }

        /// <summary>
        ///     电脑信息
        /// </summary>
        /// <returns></returns>
        internal static string ComputerInformation()
        {
            // "client" is kept only if the concatenation itself throws. An empty OS string still
            // gives just the bitness, e.g. "64".
            string computerInformation = "client";
            try
            {
                // Example: " Windows 10 Pro" + "64" becomes "Windows 10 Pro64" after Trim.
                computerInformation = (ComputerOS_Version() + ComputerNumber()).Trim();
            }
            catch { }

            return computerInformation;
        }

        /// <summary>
        /// ColorConvert 使用透明度設定  TypeColor + Opacity
        /// </summary>
        /// <param name="color"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static Color ColorAddTransparency(Color color, string value)
        {
            Color ccolor = color;
            try
            {
                string newColorStr = "";
                // A WPF Color normally prints as "#AARRGGBB" (9 characters), so the old alpha at
                // positions 1–2 is skipped and value becomes the new alpha. For example, #FF112233
                // with value "80" gives "#80112233". A 7-character "#RRGGBB" string takes value
                // straight in front of the RGB digits.
                if (color.ToString().Length == 7)
                    newColorStr = "#" + value + color.ToString().Substring(1, 6);
                else if (color.ToString().Length == 9)
                    newColorStr = "#" + value + color.ToString().Substring(3, 6);
                // If the printed form matches neither length, nothing is built and the input
                // colour is returned unchanged.
                if (!string.IsNullOrEmpty(newColorStr))
                    ccolor = (Color)ColorConverter.ConvertFromString(newColorStr);
            }
            catch { }
            // A value that isn't valid hex makes ConvertFromString throw; the empty catch then
            // returns the original colour.
            return ccolor;
        }
    }
}
