using System;
using System.ComponentModel;
using System.Linq;

namespace AthensGuide.Helpers
{
    public static class EnumHelper
    {
        /// <summary>
        /// Parses a member name, ignoring case; a name that is not a member throws.
        /// </summary>
        public static T ToEnum<T>(string value) where T : struct
        {
            return (T)Enum.Parse(typeof(T), value, true);
        }

        /// <summary>
        /// The member's Description attribute, or its name when it has none.
        /// </summary>
        public static string GetDescription(this Enum value)
        {
            var member = value.GetType().GetField(value.ToString());
            var description = member == null ? null : member.GetCustomAttributes(typeof(DescriptionAttribute), false)
                .Cast<DescriptionAttribute>().FirstOrDefault();
            return description != null ? description.Description : value.ToString();
        }
    }
}
