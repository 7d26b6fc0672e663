/*
 * Returns the text of an enum member's StringValue attribute, or the member name if it has none;
 * e.g. FiveMinute gives "5 Min". A value with no named member throws.
 */
namespace AlraFen.Enums
{
    public static class ExtensionMethods
    {
        public static string ToStringValue(this System.Enum value)
        {
            string output = value.ToString();
            StringValue[] attributes =
                value.GetType().GetField(value.ToString())
                    .GetCustomAttributes(typeof(StringValue), false) as StringValue[];
            if (attributes.Length > 0)
                output = attributes[0].Value;
            return output;
        }
    }
}
