using System.IO.Hashing;

namespace WeldaLio.Services
{
    /// <summary>
    /// Checksum that closes an order code.
    /// </summary>
    internal static class OrderChecksum
    {
        /// <summary>
        /// CRC-32 of the bytes.
        /// </summary>
        public static uint Compute(byte[] bytes)
        {
            return Crc32.HashToUInt32(bytes);
        }
    }
}
