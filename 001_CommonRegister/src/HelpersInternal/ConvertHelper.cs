using System;
using System.Linq;
using System.Management;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using CommonRegister.Helpers;
using Newtonsoft.Json;

namespace CommonRegister.HelpersInternal
{
    /// <summary>
    /// 序列化、加解密与编码转换
    /// </summary>
    internal static class ConvertHelper
    {
        /// <summary>
        /// 注册信息加密所用的密钥与向量
        /// </summary>
        private const string InfoKey = "AES_KEY_PLACEHOLDER";
        private const string InfoIV = "abcdefghigklmnop";

        #region Json

        internal static string SerializeObject(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        internal static T DeserializeObject<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        #endregion

        #region 加解密

        /// <summary>
        /// 对象序列化后加密
        /// </summary>
        internal static string EncryptObject(object obj)
        {
            return Encrypt(SerializeObject(obj));
        }

        /// <summary>
        /// 解密后反序列化为对象
        /// </summary>
        internal static T DecrypteObject<T>(string cipherText)
        {
            return DeserializeObject<T>(Decrypt(cipherText));
        }

        internal static string Encrypt(string plainText)
        {
            return AesEncrypt(plainText, InfoKey, InfoIV);
        }

        /// <summary>
        /// 解密，不是密文时原样返回
        /// </summary>
        internal static string Decrypt(string cipherText)
        {
            return AesDecrypt(cipherText, InfoKey, InfoIV);
        }

        /// <summary>
        /// AES-CBC 加密，返回 Base64；密钥取 key 的 SHA256，向量取 iv 的 MD5
        /// </summary>
        internal static string AesEncrypt(string plainText, string key, string iv)
        {
            if (plainText == null) return null;
            using (var aes = CreateAes(key, iv))
            using (var encryptor = aes.CreateEncryptor())
            {
                var data = Encoding.UTF8.GetBytes(plainText);
                return Convert.ToBase64String(encryptor.TransformFinalBlock(data, 0, data.Length));
            }
        }

        /// <summary>
        /// AES-CBC 解密，输入不是对应密文时原样返回
        /// </summary>
        internal static string AesDecrypt(string cipherText, string key, string iv)
        {
            if (string.IsNullOrEmpty(cipherText)) return cipherText;
            try
            {
                var data = Convert.FromBase64String(cipherText);
                if (data.Length == 0 || data.Length % 16 != 0) return cipherText;
                using (var aes = CreateAes(key, iv))
                using (var decryptor = aes.CreateDecryptor())
                {
                    var plain = decryptor.TransformFinalBlock(data, 0, data.Length);
                    return new UTF8Encoding(false, true).GetString(plain);
                }
            }
            catch
            {
                return cipherText;
            }
        }

        private static Aes CreateAes(string key, string iv)
        {
            var aes = Aes.Create();
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            using (var sha = SHA256.Create())
            {
                aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(key ?? string.Empty));
            }
            using (var md5 = MD5.Create())
            {
                aes.IV = md5.ComputeHash(Encoding.UTF8.GetBytes(iv ?? string.Empty));
            }
            return aes;
        }

        #endregion

        #region 编码

        internal static string ToBase64String(string value)
        {
            if (value == null) return string.Empty;
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(value));
        }

        #endregion

        #region 设备

        /// <summary>
        /// 电脑的 UUID(WMI Win32_ComputerSystemProduct)，取不到时由机器信息生成
        /// </summary>
        internal static string GetComputerUUID()
        {
            try
            {
                var uuid = GetWmiUUID();
                if (!string.IsNullOrWhiteSpace(uuid)) return uuid.Trim();
            }
            catch (Exception ex)
            {
                LogHelper.WriteExceptionLog("获取电脑UUID", ex);
            }
            var machine = string.Join("|", Environment.MachineName, Environment.OSVersion.VersionString, Environment.ProcessorCount, Environment.Is64BitOperatingSystem);
            using (var md5 = MD5.Create())
            {
                return new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(machine))).ToString().ToUpper();
            }
        }

        /// <summary>
        /// 单独的方法，System.Management 不可用时异常在调用处被捕获
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetWmiUUID()
        {
            using (var searcher = new ManagementObjectSearcher("SELECT UUID FROM Win32_ComputerSystemProduct"))
            {
                return searcher.Get().Cast<ManagementObject>().Select(x => x["UUID"]?.ToString()).FirstOrDefault(x => !string.IsNullOrWhiteSpace(x));
            }
        }

        #endregion
    }
}
