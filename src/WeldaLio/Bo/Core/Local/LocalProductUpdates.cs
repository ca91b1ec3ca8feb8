/*
 * Carries an update check result: the response code and message, the available updates, and the
 * earliest UTC time for the next check.
 */
using WeldaLio.Constants;
using System;

namespace WeldaLio.Bo.Core.Local
{
    public class LocalProductUpdates
    {
        public ClientCheckUpdatesResponseCode ClientResponseCode { get; set; }

        public string Message { get; set; }

        public ProductUpdateInfo[] ProductUpdateInfos { get; set; }

        public DateTime NextAllowedCheckUtc { get; set; }
    }
}
