/*
 * Pairs a display version string with an internal version string. LicenseInfo compares only the
 * internal one. The parameterless constructor leaves both null.
 */
namespace WeldaLio.Bo.Core
{
    public class PublicProductVersionShort
    {
        public PublicProductVersionShort()
        {
        }

        public PublicProductVersionShort(string version, string versionInternal)
        {
            Version = version;
            VersionInternal = versionInternal;
        }

        public string Version { get; set; }

        public string VersionInternal { get; set; }
    }
}
