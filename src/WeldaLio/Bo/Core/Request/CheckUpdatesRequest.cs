/*
 * An update check request that sends the UTC time of the previous check.
 */
using System;

namespace WeldaLio.Bo.Core.Request
{
    public class CheckUpdatesRequest : RequestBase
    {
        public DateTime LastCheckUtc { get; set; }
    }
}
