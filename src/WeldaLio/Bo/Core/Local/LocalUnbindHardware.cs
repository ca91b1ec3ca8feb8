/*
 * Single-hardware unbind result. The Obsolete attribute makes the compiler warn at each use and
 * point to LocalUnbindManyHardware.
 */
using WeldaLio.Constants;
using System;

namespace WeldaLio.Bo.Core.Local
{
    [Obsolete("Please use LocalUnbindManyHardware instead")]
    public class LocalUnbindHardware
    {
        public ClientDeregisterSoftwareResponseCode ClientResponseCode { get; set; }

        public string Message { get; set; }
    }
}
