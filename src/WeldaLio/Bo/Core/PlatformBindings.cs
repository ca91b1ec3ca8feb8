/*
 * Describes a machine binding for one platform type, with its binding codes and display codes.
 * Equality and hashing cover the platform type and binding codes. DisplayCodes never affect
 * whether two instances are equal.
 */
using System;

namespace WeldaLio.Bo.Core
{
    public class PlatformBindings : IEquatable<PlatformBindings>
    {
        public PlatformType PlatformType { get; set; }

        public BindingCode[] BindingCodes { get; set; }

        public DisplayCode[] DisplayCodes { get; set; }

        public bool Equals(PlatformBindings other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // Two instances match when the platform types are equal and
            // EnumerableComparer.AreEqual accepts the two BindingCodes sequences.
            return PlatformType == other.PlatformType && EnumerableComparer.AreEqual<BindingCode>(BindingCodes, other.BindingCodes);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires the exact same runtime type before deferring to the typed Equals.
            return obj.GetType() == GetType() && Equals((PlatformBindings)obj);
        }

        /// <summary>
        /// Starts from the platform type's integer value and folds in BindingCodes' hash (0 when
        /// null) by multiplying by 397 and XORing.
        /// </summary>
        public override int GetHashCode()
        {
            var num = (int)PlatformType;
            num = num * 397 ^ (BindingCodes != null ? BindingCodes.GetHashCode() : 0);
            return num;
        }

        /// <summary>
        /// Uses the static object.Equals, so two nulls compare equal and a single null compares
        /// unequal.
        /// </summary>
        public static bool operator ==(PlatformBindings left, PlatformBindings right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(PlatformBindings left, PlatformBindings right)
        {
            return !Equals(left, right);
        }
    }
}
