/*
 * Groups one license hash string with an array of renewal hash strings.
 */
namespace WeldaLio.Bo.Core.Local
{
    public class LocalInPlaceCodes
    {
        public string HashLicense { get; set; }

        public string[] HashRenewals { get; set; }
    }
}
