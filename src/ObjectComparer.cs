/*
 * Orders objects by a list of property names read through reflection, comparing field by field and
 * returning the first non-zero result. That result is negated when the field's Descending flag is
 * set. Each object's own type is inspected, so objects of different types can be compared if they
 * share the property names.
 */
using System;
using System.Collections;
using System.Reflection;

namespace Shareable
{
    [Serializable]
    public class ObjectComparer : IComparer
    {
        protected String[] Fields;
        protected bool[] Descending;
        public int Compare(object x, object y)
        {
            Type objType = x.GetType();
            Type objType1 = y.GetType();
            for (int i = 0; i < Fields.Length; ++i)
            {
                PropertyInfo pi = objType.GetProperty(Fields[i]);
                PropertyInfo pi1 = objType1.GetProperty(Fields[i]);
                IComparable c1 = (IComparable)pi.GetValue(x, null);
                object c2 = pi1.GetValue(y, null);
                // A null left value sorts before a non-null right one; otherwise the left value's
                // CompareTo decides, and an unknown property name leaves pi null and throws.
                int result = c1 == null ? (c2 == null ? 0 : -1) : c1.CompareTo(c2);
                bool descending = Descending[i];
                if (result != 0)
                {
                    if (descending) return -result;
                    return result;
                }
            }
            return 0;
        }

        /// <summary>
        /// A new bool array is all false, so every field sorts ascending.
        /// </summary>
        public ObjectComparer(params String[] fields)
            : this(fields, new bool[fields.Length])
        { }

        public ObjectComparer(String[] fields, bool[] descending)
        {
            Fields = fields;
            Descending = descending;
        }
    }
}
