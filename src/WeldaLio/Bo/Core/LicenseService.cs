/*
 * Describes one license service endpoint by its version and relative URL.
 */
namespace WeldaLio.Bo.Core
{
    public class LicenseService
    {
        public int Version { get; set; }

        public string RelativeUrl { get; set; }
    }
}
