/*
 * Carries a renewal result: the response code and message, the renewal's public id, its date and
 * the updated license details.
 */
using WeldaLio.Constants;
using System;

namespace WeldaLio.Bo.Core.Local
{
    public class LocalRenewal
    {
        public ClientRenewalResponseCode ClientResponseCode { get; set; }

        public string Message { get; set; }

        public Guid PublicId { get; set; }

        public DateTime Date { get; set; }

        public LicenseInfo LicenseInfo { get; set; }
    }
}
