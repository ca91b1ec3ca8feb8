namespace WeldaLio.Bo.Core.Request
{
    /// <summary>
    /// Registration of a licence code on this machine.
    /// </summary>
    public class RegistrationRequest : RequestBase
    {
        public string LicenseCode { get; set; }

        public PlatformBindings PlatformBindings { get; set; }
    }

    /// <summary>
    /// Renewal of a licence code with a renewal code.
    /// </summary>
    public class RenewalRequest : RequestBase
    {
        public string RenewalCode { get; set; }

        public string LicenseCode { get; set; }
    }

    /// <summary>
    /// Subscription of an e-mail address to the product's news.
    /// </summary>
    public class SubscribeForNewsRequest : RequestBase
    {
        public string Email { get; set; }
    }

    /// <summary>
    /// Release of the machines bound to a licence code.
    /// </summary>
    public class UnbindManyHardwareRequest : RequestBase
    {
        public string LicenseCode { get; set; }

        public PlatformBindings[] PlatformBindings { get; set; }
    }
}
