/*
 * Converts between enum members and the text of their Description attributes, one direction per
 * method.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace AlraFen.ExtentionMethods
{
    public static class EnumExtentions
    {
        public static string GetDescription<T>(this T e) where T : IConvertible
        {
            if (e is Enum)
            {
                var type = e.GetType();
                var values = Enum.GetValues(type);

                // Compares numeric values, so if several members share a value, each one is
                // checked in turn until one has a description.
                foreach (int val in values)
                {
                    if (val == e.ToInt32(CultureInfo.InvariantCulture))
                    {
                        var memInfo = type.GetMember(type.GetEnumName(val));
                        if (memInfo[0].GetCustomAttributes(typeof(DescriptionAttribute), false).FirstOrDefault() is DescriptionAttribute descriptionAttribute)
                        {
                            return descriptionAttribute.Description;
                        }
                    }
                }
            }

            // Input that is not an enum, or a member with no Description, gives an empty string,
            // not null.
            return string.Empty;
        }

        public static bool TryParseEnumFromDescription<T>(this string description, out T parsedEnum)
        {
            // On every failure path parsedEnum stays default(T), which for an enum is its zero
            // value even when no member has that value.
            parsedEnum = default(T);
            var type = typeof(T);
            if (!type.IsEnum)
            {
                return false; //Error
            }

            var fieldInfos = type.GetFields();
            foreach (var field in fieldInfos)
            {
                // The match is exact and case-sensitive; e.g. "Share" parses to
                // HambergerMenuEnum.Share but "share" does not.
                if (Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) is DescriptionAttribute
                       attribute && attribute.Description == description)
                {
                    parsedEnum = (T)field.GetValue(null);
                    return true;
                }
            }

            return false;
        }
    }
}
