/*
 * Carries a license validation result: the response code, a message, when it happened, and the
 * resulting license details.
 */
using WeldaLio.Constants;
using System;

namespace WeldaLio.Bo.Core.Local
{
    public class LocalLicenseValidation
    {
        public ClientLicenseValidationResponseCode ClientResponseCode { get; set; }

        public string Message { get; set; }

        public DateTime Date { get; set; }

        public LicenseInfo LicenseInfo { get; set; }
    }
}
