/*
 * Lists the license services and license servers to contact.
 */
namespace WeldaLio.Bo.Core
{
    public class RemoteServices
    {
        /// <summary>
        /// Both arrays start empty rather than null, so callers can enumerate them unless a setter
        /// assigns null.
        /// </summary>
        public RemoteServices()
        {
            LicenseServices = new LicenseService[0];
            LicenseServers = new LicenseServer[0];
        }

        public LicenseService[] LicenseServices { get; set; }

        public LicenseServer[] LicenseServers { get; set; }
    }
}
