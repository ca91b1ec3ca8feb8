using System.Linq;
using System.Security.Cryptography;
using System.Text;
using WeldaLio.Bo.Core;
using WeldaLio.Bo.Core.Local;

namespace WeldaLio.BusinessLogic.Factories
{
    /// <summary>
    /// Makes the local forms of settings values.
    /// </summary>
    internal static class clsAes256EncryptionKeyService
    {
        /// <summary>
        /// The AES-256 key and IV derived from the settings' key text.
        /// </summary>
        public static SymmetricKey Produce(string aesEncryptionKey)
        {
            byte[] text = Encoding.UTF8.GetBytes(aesEncryptionKey ?? string.Empty);
            using (var sha = SHA256.Create())
            using (var md5 = MD5.Create())
            {
                return new SymmetricKey { Key = sha.ComputeHash(text), IV = md5.ComputeHash(text) };
            }
        }

        /// <summary>
        /// The addresses of the licence servers.
        /// </summary>
        public static LocalRemoteConnections Produce(RemoteServices remoteServices)
        {
            return new LocalRemoteConnections { ConnectionLinks = remoteServices.LicenseServers.Select(s => s.Host).ToArray() };
        }
    }
}
