namespace WeldaLio.BusinessLogic.Implementation
{
    internal static class clsChecksumValidator
    {
        /// <summary>
        /// A checksum other than the one in the settings counts only where the settings block on
        /// a changed checksum.
        /// </summary>
        public static bool IsValid(string checksum)
        {
            var configuration = clsProductConfigurationReader.Load();
            return !configuration.ProtectionBlockings.ChecksumChanged || checksum == configuration.Checksum;
        }
    }
}
