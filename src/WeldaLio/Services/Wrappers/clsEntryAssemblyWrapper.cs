using System.IO;
using System.Reflection;
using WeldaLio.Services.Encryption;

namespace WeldaLio.Services.Wrappers
{
    /// <summary>
    /// The protected program's own file.
    /// </summary>
    internal static class clsEntryAssemblyWrapper
    {
        /// <summary>
        /// MD5 of the protected program's file; empty where there is no such file.
        /// </summary>
        public static string GetChecksum()
        {
            Assembly entry = Assembly.GetEntryAssembly();
            return entry == null || !File.Exists(entry.Location) ? string.Empty : Md5Service.GetHash(File.ReadAllBytes(entry.Location));
        }
    }
}
