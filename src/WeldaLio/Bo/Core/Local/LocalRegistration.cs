/*
 * Carries everything a registration returns: the outcome, the license and order details, and
 * renewal ids. It also holds the current platform bindings, an encrypted symmetric key, the
 * binding key names, and the bindings of every platform assigned to the license.
 */
using WeldaLio.Constants;
using System;

namespace WeldaLio.Bo.Core.Local
{
    public class LocalRegistration
    {
        public ClientRegistrationResponseCode ClientResponseCode { get; set; }

        public string Message { get; set; }

        public DateTime Date { get; set; }

        public LicenseInfo LicenseInfo { get; set; }

        public OrderInfo OrderInfo { get; set; }

        public Guid[] RenewalPublicIds { get; set; }

        public PlatformBindings CurrentBindings { get; set; }

        public EncryptedSymmetricKey AesEncryptedKey { get; set; }

        public PlatformBindingKeys PlatformBindingKeys { get; set; }

        public PlatformBindings[] AssignedPlatformsBindings { get; set; }
    }
}
