using System;
using System.ComponentModel;

namespace CommonRegister.Controls
{
    /// <summary>
    /// 枚举扩展
    /// </summary>
    internal static class EnumExtensions
    {
        /// <summary>
        /// 枚举的 Description，没有时为枚举名
        /// </summary>
        internal static string EnumToString(this Enum value)
        {
            var name = value.ToString();
            var field = value.GetType().GetField(name);
            if (field != null && Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) is DescriptionAttribute description)
            {
                return description.Description;
            }
            return name;
        }
    }
}
