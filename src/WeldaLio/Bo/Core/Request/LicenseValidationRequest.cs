/*
 * A license validation request that sends the license code to validate.
 */
namespace WeldaLio.Bo.Core.Request
{
    public class LicenseValidationRequest : RequestBase
    {
        public string LicenseCode { get; set; }
    }
}
