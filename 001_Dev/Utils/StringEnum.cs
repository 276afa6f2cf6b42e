using System;
using System.Reflection;

namespace Autodesk.SOLLETRO.Utils
{
    /// <summary>
    /// Attribute giving an enum member its text
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class StringValueAttribute : Attribute
    {
        private string m_Value;

        public StringValueAttribute(string value)
        {
            m_Value = value;
        }

        /// <summary>
        /// Gets the text of the enum member
        /// </summary>
        public string Value
        {
            get { return m_Value; }
        }
    }

    /// <summary>
    /// Reads the text that StringValueAttribute gives an enum member
    /// </summary>
    public static class StringEnum
    {
        /// <summary>
        /// Returns the text of an enum member, or null when it has none
        /// </summary>
        /// <param name="value">The enum member</param>
        public static string GetStringValue(Enum value)
        {
            // Only a value that matches a declared member has a field with that name. Combined
            // flags or undefined numbers find none and give null.
            FieldInfo fi = value.GetType().GetField(value.ToString());
            if (fi == null) return null;
            StringValueAttribute[] attrs = (StringValueAttribute[])fi.GetCustomAttributes(typeof(StringValueAttribute), false);
            // Without AllowMultiple, a field can carry at most one StringValueAttribute.
            return attrs.Length > 0 ? attrs[0].Value : null;
        }
    }
}
