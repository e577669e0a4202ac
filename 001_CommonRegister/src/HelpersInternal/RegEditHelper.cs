/*
 * Reads and writes values under the local-machine registry hive, and on a 64-bit OS always goes
 * through the 64-bit view. Read methods catch errors, log them and return an empty string or empty
 * array. Write methods create any missing key along the path and log failures instead of throwing.
 * Device entries are stored as value names built by ConvertHelper.AesEncrypt with the data set to
 * true. AddRegisteryDevice writes them, GetRegistryDevices lists them decrypted, and
 * RemoveRegistryDevices deletes them, and all three pass the same key arguments.
 */
using System;
using System.Collections.Generic;
using CommonRegister.Helpers;
using Microsoft.Win32;

namespace CommonRegister.HelpersInternal
{
    /// <summary>
    /// 注册表助手类
    /// </summary>
    internal class RegEditHelper
    {
        #region 属性定义

        /// <summary>
        /// 计算机的产品信息路径
        /// </summary>
        internal static string ProductInfoPath =>
            $@"Software\{ResourceDictionaryHelper.ProductInfo.Brand}\{ResourceDictionaryHelper.ProductInfo.Product}\";

        /// <summary>
        /// 标识注册表键值
        /// </summary>
        internal static readonly string ReginfoKey = "+-:<";

        /// <summary>
        /// 旧注册信息键值
        /// </summary>
        internal static readonly string OldRegInfoKey = "RegInfo";

        /// <summary>
        /// Root key for every method here, with a new key chosen on each access.
        /// </summary>
        private static RegistryKey MyLocalMachine
        {
            get
            {
                // A 32-bit process on a 64-bit OS would otherwise be redirected to the 32-bit view
                // (WOW6432Node), so it opens the 64-bit view explicitly. Both process types then
                // read and write the same keys.
                if (Environment.Is64BitOperatingSystem)
                {
                    if (Environment.Is64BitProcess)
                        return Registry.LocalMachine;
                    else
                        return RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
                }
                else
                    return Registry.LocalMachine;
            }
        }


        #endregion

        #region 读取注册表

        /// <summary>
        /// 以字符串返回传入注册表路径的信息
        /// 如果注册表键不存在为空
        /// </summary>
        /// <param name="path"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static string GetRegistryData(string path, string name)
        {
            // Stays empty if the key path does not exist or anything in the try block throws.
            var result = string.Empty;
            try
            {
                using (var reg = MyLocalMachine.OpenSubKey(path))
                {
                    if (reg != null)
                    {
                        // The value is turned into text with ToString, so a DWORD 1 comes back as
                        // "1".
                        result = reg.GetValue(name).ToString();
                        LogHelper.WriteLog("******* 注册表值 ********  " + name + "=" + result);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteExceptionLog("获取注册表", ex);
            }

            return result;
        }


        /// <summary>
        /// 读取注册表下指定节点的Key值
        /// </summary>
        /// <param name="path"></param>
        /// <param name="subkey"></param>
        /// <param name="isCrypto"></param>
        /// <returns></returns>
        public static string[] GetRegistryDevices(string path, string subkey, bool isCrypto = true)
        {
            // Empty array, not null, is the result for an empty subkey, a missing key or any
            // exception.
            var finalValue = new string[0];
            try
            {
                if (string.IsNullOrEmpty(subkey))
                    return finalValue;

                var reg = MyLocalMachine.OpenSubKey(path);
                if (reg == null) return finalValue;
                // Opens the subkey under path, so the final key is HKLM\path\subkey.
                reg = reg.OpenSubKey(subkey);
                if (reg == null)
                    return finalValue;
                if (!isCrypto)
                {
                    // Raw value names are returned when encryption is off, with no filtering.
                    finalValue = reg.GetValueNames();
                }
                else
                {
                    var keys = reg.GetValueNames();
                    var list = new List<string>();
                    foreach (var t in keys)
                    {
                        // Each stored value name is decrypted with the same arguments
                        // AddRegisteryDevice encrypts with. A name that comes back unchanged from
                        // AesDecrypt is left out of the result.
                        var key = ConvertHelper.AesDecrypt(t, "REPLACE_WITH_DEVICE_KEY", "Swift.Simple30");
                        if (key != t)
                            list.Add(key);
                    }

                    finalValue = list.ToArray();
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteExceptionLog("获取注册表", ex);
            }

            return finalValue;
        }

        #endregion

        #region 写入操作

        /// <summary>
        /// 在指定节点下添加设备标识
        /// </summary>
        /// <param name="path"></param>
        /// <param name="subkey"></param>
        /// <param name="name"></param>
        public static void AddRegisteryDevice(string path, string subkey, string name)
        {
            try
            {
                // CreateSubKey opens the key or creates it, so a first call builds the whole path.
                // Without write access to HKLM the exception is caught and only logged.
                var reg = MyLocalMachine.CreateSubKey(path);
                // A blank subkey means the entry is written directly under path.
                if (!string.IsNullOrWhiteSpace(subkey))
                    reg = reg?.CreateSubKey(subkey);
                if (reg == null) return;
                var itemName = ConvertHelper.AesEncrypt(name, "REPLACE_WITH_DEVICE_KEY", "Swift.Simple30");
                // Only the encrypted value name carries information; the data is just true.
                reg.SetValue(itemName, true);
                LogHelper.WriteLog("******* 注册表值 ********  " + itemName);
            }
            catch (Exception ex)
            {
                LogHelper.WriteExceptionLog("设置注册表", ex);
            }
        }

        /// <summary>
        /// 移除设备标识
        /// </summary>
        /// <param name="path"></param>
        /// <param name="subkey"></param>
        /// <param name="name"></param>
        public static void RemoveRegistryDevices(string path, string subkey, string name)
        {
            try
            {
                var reg = MyLocalMachine.CreateSubKey(path);
                if (reg == null) return;
                if (!string.IsNullOrWhiteSpace(subkey))
                    reg = reg.CreateSubKey(subkey);

                // The name is encrypted with the same arguments as in AddRegisteryDevice so it
                // targets the value that call wrote. A DeleteValue failure lands in the catch and
                // is logged.
                var itemName = ConvertHelper.AesEncrypt(name, "REPLACE_WITH_DEVICE_KEY", "Swift.Simple30");
                reg.DeleteValue(itemName);
            }
            catch (Exception ex)
            {
                LogHelper.WriteExceptionLog("移除注册表", ex);
            }
        }

        /// <summary>
        /// 设置注册表
        /// </summary>
        /// <param name="path"></param>
        /// <param name="name"></param>
        /// <param name="value"></param>
        /// <param name="subkey"></param>
        public static void SetRegistryData(string path, string name, object value, string subkey = "")
        {
            try
            {
                // Missing keys are created first, so a value can be set on a path that does not
                // exist yet.
                var reg = MyLocalMachine.CreateSubKey(path);
                if (reg == null) return;
                if (!string.IsNullOrWhiteSpace(subkey))
                    reg = reg.CreateSubKey(subkey);

                if (reg == null) return;
                // The registry value type is inferred from the runtime type of value, for example
                // an int becomes a DWORD and a string becomes REG_SZ.
                reg.SetValue(name, value);
                LogHelper.WriteLog($"******* 注册表值 ********  {name}={value}");
            }
            catch (Exception ex)
            {
                LogHelper.WriteExceptionLog("设置注册表", ex);
            }
        }

        /// <summary>
        /// 删除注册表
        /// </summary>
        /// <param name="path"></param>
        /// <param name="names"></param>
        /// <param name="subkey"></param>
        public static void DeleteRegistryData(string path, IEnumerable<string> names, string subkey = "")
        {
            try
            {
                // The key is created if absent, so deleting from a missing path leaves an empty
                // key behind rather than failing.
                var reg = MyLocalMachine.CreateSubKey(path);
                if (reg == null) return;
                if (!string.IsNullOrWhiteSpace(subkey))
                    reg = reg.CreateSubKey(subkey);

                // Deletion runs in order. A missing name is skipped, so later names are still
                // deleted.
                foreach (var name in names)
                {
                    reg.DeleteValue(name, false);
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteExceptionLog("移除注册表", ex);
            }
        }


        #endregion
    }
}
