using System;

namespace Define.Utilities
{
    public static class ExtensionMethods
    {
        /// <summary>
        /// The enum member named by the text, ignoring case: "u16".ParseEnum&lt;RegType&gt;() gives
        /// RegType.U16. Throws when no member has that name.
        /// </summary>
        public static T ParseEnum<T>(this string value)
        {
            return (T)Enum.Parse(typeof(T), value.Trim(), true);
        }
    }
}
