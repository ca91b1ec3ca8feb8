/*
 * Holds the message and response code for one hardware unbind. The two-argument constructor sets
 * both. The parameterless one leaves Message null and ResponseCode at the enum's default value.
 */
using WeldaLio.Constants;

namespace WeldaLio.Bo.Core.Local
{
    public class LocalUnbindHardwareResult
    {
        public LocalUnbindHardwareResult()
        {
        }

        public LocalUnbindHardwareResult(string message, ClientDeregisterSoftwareResponseCode responseCode)
        {
            Message = message;
            ResponseCode = responseCode;
        }

        public string Message { get; set; }

        public ClientDeregisterSoftwareResponseCode ResponseCode { get; set; }
    }
}
