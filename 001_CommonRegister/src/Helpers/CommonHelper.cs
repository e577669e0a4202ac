/*
 * Checks the format of registration codes, stores or removes encrypted logon data under a registry
 * key, and passes strings to a decrypt helper. The three code checks are independent of each
 * other, and none of them reads or writes the static toolkit flag.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace CommonRegister.Helpers
{
    internal class CodeHelper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsOldVertifyCode(string code)
        {
            // Accepts exactly five dash-separated groups with lengths 6, 6, 6, 6 and 8.
            var array = code.Split('-');
            if (array.Count() != 5) return false;
            if (array[0].Length != 6) return false;
            if (array[1].Length != 6) return false;
            if (array[2].Length != 6) return false;
            if (array[3].Length != 6) return false;
            return array[4].Length == 8;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsNewVertifyCode(string code)
        {
            var array = code.Split('-');
            if (array.Count() != 5) return false;

            var array2 = array;
            // Each of the five groups must be exactly 5 characters long, so a valid code is 29
            // characters including dashes, the same length QuickCheckSN requires.
            for (var v1 = 0; v1 < array2.Length; v1++)
            {
                if (array2[v1].Length != 5) return false;
            }

            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool QuickCheckSN(string code)
        {
            if (string.IsNullOrWhiteSpace(code)) return false;
            if (code.Length != 29) return false;

            try
            {
                // Uppercasing first means lowercase input gets the same checksum as uppercase
                // input.
                code = code.ToUpper();
                // The byte sum wraps modulo 256 in the default unchecked context; for example, a
                // wrapped sum of 30 gives 30 % 26 = 4, so the expected check letter is 'E'.
                byte num = 0;
                // Only the first 28 characters are summed, with dashes skipped; the last character
                // is the check letter.
                for (var num2 = 0; num2 < 28; num2++)
                {
                    if (code[num2] == '-') continue;
                    num += (byte)code[num2];
                }

                var ch = (char)('A' + num % 26);
                return code[28] == ch;
            }
            catch
            {
                return false;
            }
        }
    }

    public class ToolKitSupport
    {
        public static bool IsToolkitSubProgram { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void WriteLogonInfoToRegedit(Models.HttpJsons.LogonResponseData data, string keypath)
        {
            // Null data deletes the stored logon value instead of writing one.
            if (data == null)
            {
                HelpersInternal.RegEditHelper.DeleteRegistryData(keypath,
                    new List<string> { HelpersInternal.RegEditHelper.ReginfoKey }, "");
                return;
            }

            var str = HelpersInternal.ConvertHelper.EncryptObject(data);
            HelpersInternal.RegEditHelper.SetRegistryData(keypath, HelpersInternal.RegEditHelper.ReginfoKey, str, "");
        }
    }

    public class TestHelper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetDecryptString(string orginstr)
        {
            return HelpersInternal.ConvertHelper.Decrypt(orginstr);
        }
    }
}
