/*
 * Attribute holding a fixed display string for an enum member, read by ToStringValue.
 */
using System;
namespace AlraFen.Enums
{
    public class StringValue : Attribute
    {
        public string Value { get; private set; }
        public StringValue(string value)
        {
            Value = value;
        }
    }
}
