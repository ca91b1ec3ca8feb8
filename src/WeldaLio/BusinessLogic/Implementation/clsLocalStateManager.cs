/*
 * Loads a registration of one kind from its encrypted state file for this machine. Load builds the
 * AES key from the configured encryption key and reads the platform bindings. Both registration
 * methods then go through LoadRegistration, which gives that key and those bindings to a
 * clsLocalRegistrationStateFileService for the kind. Load must run first: with no key, decryption
 * fails inside the file service, so the methods return false.
 */
using WeldaLio.Bo.Core;
using WeldaLio.Bo.Core.Local;
using WeldaLio.Bo.PluginsXml;
using WeldaLio.BusinessLogic.Factories;

namespace WeldaLio.BusinessLogic.Implementation
{
    /// <summary>
    /// Reads the registrations of the offline and the semi-online schemes for this machine.
    /// </summary>
    internal sealed class clsLocalStateManager
    {
        /// <summary>
        /// These strings become the start of the state file names, so renaming one leaves files
        /// written under the old name unfound.
        /// </summary>
        public const string Registration = "Registration";
        public const string OfflineRegistration = "OfflineRegistration";
        public const string SemiOnlineRegistration = "SemiOnlineRegistration";

        private readonly ProjectOptionsManualProtection _configuration;
        private SymmetricKey _key;
        private PlatformBindings _bindings;

        public clsLocalStateManager(ProjectOptionsManualProtection configuration)
        {
            _configuration = configuration;
        }

        public void Load()
        {
            _key = clsAes256EncryptionKeyService.Produce(_configuration.AesEncryptionKey);
            _bindings = new clsClientPlatformInformationProvider().GetPlatformInformation(_configuration.PlatformType);
        }

        public bool LoadOfflineLocalRegistration(out LocalRegistration registration)
        {
            return LoadRegistration(OfflineRegistration, out registration);
        }

        public bool LoadSemiOnlineLocalRegistration(out LocalRegistration registration)
        {
            return LoadRegistration(SemiOnlineRegistration, out registration);
        }

        private bool LoadRegistration(string kind, out LocalRegistration registration)
        {
            registration = null;
            var service = new clsLocalRegistrationStateFileService(_configuration.PlatformType, _configuration.Version, kind);
            // The existence check short-circuits, so a missing file gives false with registration
            // null; a file whose bindings differ from this machine's is rejected the same way.
            return service.IsExist() && service.Load(_key, _bindings, out registration);
        }
    }
}
