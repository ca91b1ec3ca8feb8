/*
 * Describes one license server by its protocol version number and host name.
 */
namespace WeldaLio.Bo.Core
{
    public class LicenseServer
    {
        public int Version { get; set; }

        public string Host { get; set; }
    }
}
