namespace WeldaLio.Bo.Core
{
    /// <summary>
    /// RSA key with its private parts.
    /// </summary>
    public class RsaKey
    {
        public byte[] D { get; set; }

        public byte[] Dp { get; set; }

        public byte[] Dq { get; set; }

        public byte[] Exponent { get; set; }

        public byte[] InverseQ { get; set; }

        public byte[] Modulus { get; set; }

        public byte[] P { get; set; }

        public byte[] Q { get; set; }
    }

    /// <summary>
    /// Public part of an RSA key.
    /// </summary>
    public class RsaPublicKey
    {
        public byte[] Exponent { get; set; }

        public byte[] Modulus { get; set; }
    }

    /// <summary>
    /// Symmetric key as the licence server sends it, encrypted.
    /// </summary>
    public class EncryptedSymmetricKey
    {
    }

    /// <summary>
    /// AES-256 key material.
    /// </summary>
    public class SymmetricKey
    {
        public byte[] Key { get; set; }

        public byte[] IV { get; set; }
    }
}
