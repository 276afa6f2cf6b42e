using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Autodesk.SOLLETRO.Utils
{
    /// <summary>
    /// Conversions and comparisons used by the readers and writers of the model
    /// </summary>
    public static class ExtensionMethods
    {
        private const double TOLERANCE = 1e-9;

        /// <summary>
        /// Converts a text to a double, or gives the default when it is no number
        /// </summary>
        public static double ToDoubleDef(this string Value, double Default = 0.0)
        {
            double result;
            // With the invariant culture and Float style, "1.5e3" reads as 1500 but "1,5" is no
            // number. Surrounding white space is ignored.
            if (Value != null && double.TryParse(Value.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out result))
                return result;
            return Default;
        }

        /// <summary>
        /// Converts a text to an integer, or gives the default when it is no integer
        /// </summary>
        public static int ToIntDef(this string Value, int Default = 0)
        {
            int result;
            if (Value != null && int.TryParse(Value.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
                return result;
            return Default;
        }

        /// <summary>
        /// Converts a text to a double; gives the default when it is zero or no number
        /// </summary>
        public static double IfZeroDef(this string Value, double Default)
        {
            // Text that reads as 0 ("0", "0.0") and text that is no number both give Default.
            double result = Value.ToDoubleDef(0.0);
            return result == 0.0 ? Default : result;
        }

        /// <summary>
        /// Splits a line into its fields, separated by white space
        /// </summary>
        public static IEnumerable<string> SpiltEx(this string Value)
        {
            // A run of spaces or tabs counts as one separator. A blank line gives no fields.
            return Value.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Splits a line into its fields, separated by the given character outside double quotes
        /// (the .stm records: "X,Y Coord Dn = ",x,y). Quotes are taken off; empty fields are left
        /// out unless quoted ("").
        /// </summary>
        public static IEnumerable<string> SpiltEx(this string Value, char Separator)
        {
            List<string> fields = new List<string>();
            System.Text.StringBuilder field = new System.Text.StringBuilder();
            bool inQuotes = false, quoted = false;
            // The appended separator closes the last field, so "a,b" gives "a" and "b" without an
            // extra step after the loop.
            foreach (char c in Value + Separator)
            {
                if (c == '"')
                {
                    // Quote characters are never added to a field. A separator inside quotes is
                    // kept as text.
                    inQuotes = !inQuotes;
                    quoted = true;
                }
                else if (c == Separator && !inQuotes)
                {
                    // A field that held quotes is kept even when it is empty. So "" gives an empty
                    // field, while ",," gives nothing. For example, "\"X,Y\",1,,2" gives X,Y / 1 /
                    // 2.
                    if (quoted || field.Length > 0) fields.Add(field.ToString());
                    field.Clear();
                    quoted = false;
                }
                else
                {
                    field.Append(c);
                }
            }
            return fields;
        }

        /// <summary>
        /// Upper-cases the first letter of each word and lower-cases the rest
        /// </summary>
        public static string ToTitleCase(this string Value)
        {
            // Lower-casing first is needed because ToTitleCase leaves all-capital words as they
            // are. With it, "MANHOLE" becomes "Manhole".
            return CultureInfo.InvariantCulture.TextInfo.ToTitleCase(Value.ToLowerInvariant());
        }

        /// <summary>
        /// Replaces the Alt+255 character (no-break space) with a plain space
        /// </summary>
        public static string ReplaceAlt255(this string Value)
        {
            return Value.Replace('\u00A0', ' ');
        }

        public static bool IsEqual(this double Value, double Other)
        {
            // The tolerance is absolute: 1.0 and 1.0000000005 count as equal.
            return Math.Abs(Value - Other) <= TOLERANCE;
        }

        public static bool IsNE(this double Value, double Other)
        {
            return !Value.IsEqual(Other);
        }

        public static bool IsGTZero(this double Value)
        {
            // Values up to 1e-9 count as zero, not as positive.
            return Value > TOLERANCE;
        }

        /// <summary>
        /// True when both lists hold the same elements, in any order
        /// </summary>
        public static bool HasSameElements<T>(this List<T> List1, List<T> List2)
        {
            if (List1 == null || List2 == null) return List1 == List2;
            // Membership is checked both ways, but repeat counts are not. [a,a,b] and [a,b,b]
            // count as the same.
            return List1.Count == List2.Count && List1.All(item => List2.Contains(item)) && List2.All(item => List1.Contains(item));
        }

        /// <summary>
        /// Returns a copy of the list that holds a clone of each element
        /// </summary>
        public static IEnumerable<T> Clone<T>(this IEnumerable<T> ListToClone) where T : ICloneable
        {
            // ToList makes the clones once, here, rather than anew on each enumeration.
            return ListToClone.Select(item => (T)item.Clone()).ToList();
        }
    }
}
