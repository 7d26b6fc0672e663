/*
 * Maps enum members to and from the text of their Description attributes. GetDescription goes from
 * a value to its label by finding the member name through reflection and reading its attribute.
 * TryParseEnumFromDescription goes back from a label by scanning the enum's fields. When nothing
 * matches, both return a neutral result instead of throwing: an empty string, or false with the
 * default value.
 */
using System;
using System.Linq;
using System.Reflection;
using System.ComponentModel;
using System.Globalization;

namespace CyteraTrivia.ExtentionMethods
{
    public static class EnumExtentions
    {
        /// <summary>
        /// The IConvertible constraint also lets in values that are not enums, such as an int, and
        /// these skip the check below and get an empty string.
        /// </summary>
        public static string GetDescription<T>(this T e) where T : IConvertible
        {
            if (e is Enum)
            {
                Type type = e.GetType();
                Array values = Enum.GetValues(type);

                // Each boxed value is unboxed as int, so only int-backed enums work here, and a
                // byte or long enum throws InvalidCastException. For example, AllCategories is 2,
                // so it matches val 2, the name AllCategories and the label "All Categories".
                foreach (int val in values)
                {
                    if (val == e.ToInt32(CultureInfo.InvariantCulture))
                    {
                        var memInfo = type.GetMember(type.GetEnumName(val));
                        // If the matching member has no Description, the loop goes on, and the
                        // result stays empty unless another member with the same value has one.
                        if (memInfo[0].GetCustomAttributes(typeof(DescriptionAttribute), false).FirstOrDefault() is DescriptionAttribute descriptionAttribute)
                        {
                            return descriptionAttribute.Description;
                        }
                    }
                }
            }

            return string.Empty;
        }

        public static bool TryParseEnumFromDescription<T>(this string description, out T parsedEnum) //extension for string not enum
        {
            parsedEnum = default(T);
            Type type = typeof(T);
            if (!type.IsEnum)
            {
                return false;
            }
            foreach (FieldInfo field in type.GetFields())
            {
                // The comparison is exact and case-sensitive, and the first field wins. So "All
                // Time" gives AllTime, while "all time" returns false.
                if (Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) is
                    DescriptionAttribute attribute && attribute.Description == description)
                {
                    parsedEnum = (T)field.GetValue(null);
                    return true;
                }
            }
            return false;
        }
    }
}
