/*
 * Pairs an RSA key with the platform bindings it was stored for. The parameterless constructor
 * leaves both properties null, and the other one sets both.
 */
namespace WeldaLio.Bo.Core.Local
{
    public class LocalRsaKey
    {
        public LocalRsaKey()
        {
        }

        public LocalRsaKey(RsaKey rsaKey, PlatformBindings currentBindings)
        {
            RsaKey = rsaKey;
            CurrentBindings = currentBindings;
        }

        public RsaKey RsaKey { get; set; }

        public PlatformBindings CurrentBindings { get; set; }
    }
}
