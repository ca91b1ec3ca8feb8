using System.Collections.Generic;
using System.Linq;

namespace WeldaLio.Bo.Core
{
    /// <summary>
    /// One hardware or user binding, compared by value.
    /// </summary>
    public class BindingCode
    {
        public string Key { get; set; }

        public string Code { get; set; }

        public override bool Equals(object obj)
        {
            var other = obj as BindingCode;
            return other != null && Key == other.Key && Code == other.Code;
        }

        public override int GetHashCode()
        {
            return (Key ?? string.Empty).GetHashCode() * 397 ^ (Code ?? string.Empty).GetHashCode();
        }
    }

    /// <summary>
    /// A binding as the user sees it: a caption and a code.
    /// </summary>
    public class DisplayCode
    {
        public string Key { get; set; }

        public string Code { get; set; }
    }

    public static class EnumerableComparer
    {
        /// <summary>
        /// Compares element by element; two nulls are equal.
        /// </summary>
        public static bool AreEqual<T>(IEnumerable<T> left, IEnumerable<T> right)
        {
            if (left == null || right == null)
            {
                return left == null && right == null;
            }

            return left.SequenceEqual(right);
        }
    }
}
