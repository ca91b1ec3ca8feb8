/*
 * Holds one license's details as plain settable properties and gives it value equality. The typed
 * Equals does the field comparison, and the object overload and the == and != operators all route
 * to it. GetHashCode mixes most of the same fields so instances can be used in hash-based
 * collections.
 */
using System;

namespace WeldaLio.Bo.Core
{
    public class LicenseInfo : IEquatable<LicenseInfo>
    {
        public Guid PublicId { get; set; }

        public string LicenseCode { get; set; }

        public DateTime DateCreated { get; set; }

        public DateTime FirstRegistrationDate { get; set; }

        public LicenseType LicenseType { get; set; }

        public DateTime? LicenseExpiresOnDate { get; set; }

        public DateTime? SupportExpiresOnDate { get; set; }

        public PublicProductVersionShort SupportExpiresByProductVersionValidSince { get; set; }

        public PublicProductVersionShort SupportExpiresByProductVersionExpiresOn { get; set; }

        public bool UseLicenseValidation { get; set; }

        public int LicenseValidationDays { get; set; }

        public bool WorkIfValidationBlocked { get; set; }

        public bool IsTest { get; set; }

        /// <summary>
        /// Compares the id, the code, the creation date, both expiry dates, the validation settings
        /// and the test flag; FirstRegistrationDate and LicenseType are not compared. For each
        /// version property, a null on either side counts as a match. Otherwise only the
        /// VersionInternal strings must be equal, and Version is ignored.
        /// </summary>
        public bool Equals(LicenseInfo other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return PublicId.Equals(other.PublicId) && string.Equals(LicenseCode, other.LicenseCode) && DateCreated.Equals(other.DateCreated) && LicenseExpiresOnDate.Equals(other.LicenseExpiresOnDate) && SupportExpiresOnDate.Equals(other.SupportExpiresOnDate) && (other.SupportExpiresByProductVersionValidSince == null || SupportExpiresByProductVersionValidSince == null || string.Equals(SupportExpiresByProductVersionValidSince.VersionInternal, other.SupportExpiresByProductVersionValidSince.VersionInternal)) && (other.SupportExpiresByProductVersionExpiresOn == null || SupportExpiresByProductVersionExpiresOn == null || string.Equals(SupportExpiresByProductVersionExpiresOn.VersionInternal, other.SupportExpiresByProductVersionExpiresOn.VersionInternal)) && UseLicenseValidation.Equals(other.UseLicenseValidation) && LicenseValidationDays == other.LicenseValidationDays && WorkIfValidationBlocked.Equals(other.WorkIfValidationBlocked) && IsTest.Equals(other.IsTest);
        }

        /// <summary>
        /// Requires the exact same runtime type, so a derived-class instance never equals a plain
        /// LicenseInfo, then defers to the typed Equals.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            return obj.GetType() == GetType() && Equals((LicenseInfo)obj);
        }

        /// <summary>
        /// Starts from the license code's hash (0 when null) and folds in each later field by
        /// multiplying by 397 and XORing; in the default unchecked context, int overflow simply
        /// wraps.
        /// </summary>
        public override int GetHashCode()
        {
            var num = LicenseCode != null ? LicenseCode.GetHashCode() : 0;
            num = num * 397 ^ PublicId.GetHashCode();
            num = num * 397 ^ DateCreated.GetHashCode();
            num = num * 397 ^ LicenseExpiresOnDate.GetHashCode();
            num = num * 397 ^ SupportExpiresOnDate.GetHashCode();
            num = num * 397 ^ (SupportExpiresByProductVersionValidSince != null ? SupportExpiresByProductVersionValidSince.VersionInternal.GetHashCode() : 0);
            num = num * 397 ^ (SupportExpiresByProductVersionValidSince != null ? SupportExpiresByProductVersionValidSince.VersionInternal.GetHashCode() : 0);
            num = num * 397 ^ UseLicenseValidation.GetHashCode();
            num = num * 397 ^ LicenseValidationDays;
            num = num * 397 ^ WorkIfValidationBlocked.GetHashCode();
            num = num * 397 ^ IsTest.GetHashCode();
            return num;
        }

        /// <summary>
        /// Uses the static object.Equals, so two nulls are equal, a single null is unequal, and
        /// otherwise the overridden Equals decides.
        /// </summary>
        public static bool operator ==(LicenseInfo left, LicenseInfo right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(LicenseInfo left, LicenseInfo right)
        {
            return !Equals(left, right);
        }
    }
}
