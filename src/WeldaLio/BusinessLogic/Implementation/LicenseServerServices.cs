/*
 * Wraps each kind of licence-server request in a small service built on one protected program's
 * settings; each turns its inputs into a request object and hands it to clsLicenseServerClient.
 * Online calls go through Send, which returns null when no server answers. The offline pairs use
 * GetRequest to produce the request bytes and Execute(byte[]) to read the answer bytes, so
 * GetRequest comes first and its output is carried to the server. Trial activations and
 * registrations that come back Ok are written to their local state file, encrypted with the key
 * derived from the settings' AesEncryptionKey. Renewal, deregistration, validation, news and
 * update answers are returned as they are.
 */
using WeldaLio.Bo.Core;
using WeldaLio.Bo.Core.Local;
using WeldaLio.Bo.Core.Request;
using WeldaLio.Bo.PluginsXml;
using WeldaLio.BusinessLogic.Factories;
using WeldaLio.Constants;

namespace WeldaLio.BusinessLogic.Implementation
{
    /// <summary>
    /// Base of the services that ask the licence server, for one protected program's settings.
    /// </summary>
    internal abstract class clsLicenseServerService
    {
        /// <summary>
        /// Shared by every derived service. Its PlatformType, Version and AesEncryptionKey pick and
        /// encrypt the state files, and clsLicenseServerClient stamps its ProjectId and Version on
        /// each request.
        /// </summary>
        protected readonly ProjectOptionsManualProtection _configuration;

        protected clsLicenseServerService(ProjectOptionsManualProtection configuration)
        {
            _configuration = configuration;
        }
    }

    /// <summary>
    /// Trial activation; an Ok answer is kept in the trial activation file.
    /// </summary>
    internal sealed class clsActivationManager : clsLicenseServerService
    {
        public clsActivationManager(ProjectOptionsManualProtection configuration)
            : base(configuration)
        {
        }

        /// <summary>
        /// Builds a request that carries only this machine's bindings; ProjectId and Version are
        /// filled in later, when the client serialises it.
        /// </summary>
        private ActivationRequest Request()
        {
            return new ActivationRequest { PlatformBindings = new clsClientPlatformInformationProvider().GetPlatformInformation(_configuration.PlatformType) };
        }

        /// <summary>
        /// This is the online path. Send returns null when no server answers, and that null passes
        /// through Keep unchanged and is returned.
        /// </summary>
        public LocalActivation ExecuteWithoutConfirmation()
        {
            return Keep(clsLicenseServerClient.Send<LocalActivation>(_configuration, Request()));
        }

        /// <summary>
        /// This is the first offline step. It returns the serialised request bytes, which are saved
        /// and taken to the server. The answer comes back through Execute(byte[]).
        /// </summary>
        public byte[] GetRequest()
        {
            return clsLicenseServerClient.GetRequest(_configuration, Request());
        }

        /// <summary>
        /// This is the second offline step. Unreadable bytes make ReadAnswer return null, which
        /// Keep returns without saving anything.
        /// </summary>
        public LocalActivation Execute(byte[] answer)
        {
            return Keep(clsLicenseServerClient.ReadAnswer<LocalActivation>(answer));
        }

        private LocalActivation Keep(LocalActivation activation)
        {
            // Only an Ok answer is saved. Any other code, or null, leaves the trial activation
            // file as it was.
            if (activation != null && activation.ClientResponseCode == ClientActivationResponseCode.Ok)
            {
                // The file is chosen by platform type and version. It is encrypted with the
                // SymmetricKey that clsAes256EncryptionKeyService derives by hashing
                // AesEncryptionKey, SHA-256 for the key and MD5 for the IV.
                new clsTrialActivationStateFileService(_configuration.PlatformType, _configuration.Version)
                    .Save(clsAes256EncryptionKeyService.Produce(_configuration.AesEncryptionKey), activation);
            }

            return activation;
        }
    }

    /// <summary>
    /// Offline registration; an Ok answer is kept in the offline registration file.
    /// </summary>
    internal sealed class clsRegistrationManager : clsLicenseServerService
    {
        public clsRegistrationManager(ProjectOptionsManualProtection configuration)
            : base(configuration)
        {
        }

        /// <summary>
        /// Builds the offline registration request: the licence code as given, plus this machine's
        /// bindings.
        /// </summary>
        public byte[] GetRequest(string licenseCode)
        {
            return clsLicenseServerClient.GetRequest(_configuration, new RegistrationRequest
            {
                LicenseCode = licenseCode,
                PlatformBindings = new clsClientPlatformInformationProvider().GetPlatformInformation(_configuration.PlatformType)
            });
        }

        public LocalRegistration Execute(byte[] answer)
        {
            // This is null when the answer bytes cannot be read as a LocalRegistration; Keep then
            // saves nothing, and null is returned.
            LocalRegistration registration = clsLicenseServerClient.ReadAnswer<LocalRegistration>(answer);
            // The answer is kept under the offline registration kind whatever the protection
            // scheme, whereas the online service picks the kind by scheme.
            clsLicenseRegistrationService.Keep(_configuration, registration, clsLocalStateManager.OfflineRegistration);
            return registration;
        }
    }

    /// <summary>
    /// Online registration of a licence code.
    /// </summary>
    internal sealed class clsLicenseRegistrationService
    {
        /// <summary>
        /// Shows refusals and server messages. Under CloseSoftware its ShowError ends the program,
        /// so the later steps of Execute do not run.
        /// </summary>
        private readonly clsErrorManager _errorManager;

        public clsLicenseRegistrationService(clsErrorManager errorManager)
        {
            _errorManager = errorManager;
        }

        /// <summary>
        /// A malformed code is refused before any request. An Ok answer is kept in the
        /// registration file, or the semi-online one under that scheme.
        /// </summary>
        public ClientRegistrationResponseCode Execute(ProjectOptionsManualProtection configuration, string licenseCode, out LocalRegistration registration)
        {
            registration = null;
            // Every scheme other than Offline counts as online here, so SemiOnline codes also go
            // through OrderCodeValidation.
            bool online = configuration.ProtectionScheme != WeldaLio.Bo.ProtectionScheme.Offline;
            // Offline codes must have 16 digits once dashes and spaces are removed. For example,
            // 1234-5678-9012-3456 passes and 1234-5678 fails.
            if (online ? !Services.OrderCodeValidation.VerifyCode(licenseCode) : !clsGenericNumber16ValidationService.IsValidCode(licenseCode))
            {
                _errorManager.ShowError("The licence code is not valid.");
                // On this path registration stays null and no request is sent.
                return ClientRegistrationResponseCode.WrongLicenseCode;
            }

            registration = clsLicenseServerClient.Send<LocalRegistration>(configuration, new RegistrationRequest
            {
                LicenseCode = licenseCode,
                PlatformBindings = new clsClientPlatformInformationProvider().GetPlatformInformation(configuration.PlatformType)
            });
            // Send returns null when the remote-services setting cannot be loaded or when no
            // server gives a readable answer.
            if (registration == null)
            {
                _errorManager.ShowError("The licence server gave no answer.");
                return ClientRegistrationResponseCode.CannotRegister;
            }

            // ComputersLimit shows no error box, just like Ok. Every other code shows the server's
            // Message, which can end the program under CloseSoftware.
            if (registration.ClientResponseCode != ClientRegistrationResponseCode.Ok && registration.ClientResponseCode != ClientRegistrationResponseCode.ComputersLimit)
            {
                _errorManager.ShowError(registration.Message);
            }

            // Keep saves only Ok answers, so a ComputersLimit or error answer writes nothing.
            // SemiOnline uses its own registration kind; every other scheme uses Registration.
            Keep(configuration, registration, configuration.ProtectionScheme == WeldaLio.Bo.ProtectionScheme.SemiOnline ? clsLocalStateManager.SemiOnlineRegistration : clsLocalStateManager.Registration);
            return registration.ClientResponseCode;
        }

        /// <summary>
        /// Also used by clsRegistrationManager. The kind argument names which registration state
        /// file is written; null and non-Ok registrations are ignored.
        /// </summary>
        internal static void Keep(ProjectOptionsManualProtection configuration, LocalRegistration registration, string kind)
        {
            if (registration != null && registration.ClientResponseCode == ClientRegistrationResponseCode.Ok)
            {
                new clsLocalRegistrationStateFileService(configuration.PlatformType, configuration.Version, kind)
                    .Save(clsAes256EncryptionKeyService.Produce(configuration.AesEncryptionKey), registration);
            }
        }
    }

    /// <summary>
    /// Renewals are not saved locally. Each method returns the server's answer as it is, or null.
    /// </summary>
    internal sealed class clsRenewalManager : clsLicenseServerService
    {
        public clsRenewalManager(ProjectOptionsManualProtection configuration)
            : base(configuration)
        {
        }

        /// <summary>
        /// Takes the renewal code first and the licence code second, which is the reverse of
        /// GetRequest below. Callers must follow each method's own parameter order.
        /// </summary>
        public LocalRenewal Execute(string renewalCode, string licenseCode)
        {
            return clsLicenseServerClient.Send<LocalRenewal>(_configuration, new RenewalRequest { RenewalCode = renewalCode, LicenseCode = licenseCode });
        }

        public byte[] GetRequest(string licenseCode, string renewalCode)
        {
            return clsLicenseServerClient.GetRequest(_configuration, new RenewalRequest { RenewalCode = renewalCode, LicenseCode = licenseCode });
        }

        /// <summary>
        /// Reads an offline renewal answer. It returns null when the bytes are not a readable
        /// LocalRenewal document.
        /// </summary>
        public LocalRenewal Execute(byte[] answer)
        {
            return clsLicenseServerClient.ReadAnswer<LocalRenewal>(answer);
        }
    }

    /// <summary>
    /// Releases the given bindings from a licence code. The bindings are passed in by the caller,
    /// not read from this machine.
    /// </summary>
    internal sealed class LicenseDeregistrationService : clsLicenseServerService
    {
        public LicenseDeregistrationService(ProjectOptionsManualProtection configuration)
            : base(configuration)
        {
        }

        public LocalUnbindManyHardware Deregister(string licenseCode, PlatformBindings[] bindings)
        {
            return clsLicenseServerClient.Send<LocalUnbindManyHardware>(_configuration, new UnbindManyHardwareRequest { LicenseCode = licenseCode, PlatformBindings = bindings });
        }
    }

    internal sealed class clsLicenseValidationService : clsLicenseServerService
    {
        public clsLicenseValidationService(ProjectOptionsManualProtection configuration)
            : base(configuration)
        {
        }

        /// <summary>
        /// Sends the code to the server without the local format check that registration applies.
        /// </summary>
        public LocalLicenseValidation Execute(string licenseCode)
        {
            return clsLicenseServerClient.Send<LocalLicenseValidation>(_configuration, new LicenseValidationRequest { LicenseCode = licenseCode });
        }
    }

    internal sealed class clsNewsSubscriptionService : clsLicenseServerService
    {
        public clsNewsSubscriptionService(ProjectOptionsManualProtection configuration)
            : base(configuration)
        {
        }

        /// <summary>
        /// The email address is sent as given. The result is null when no server answers.
        /// </summary>
        public LocalSubscribeForNews Execute(string email)
        {
            return clsLicenseServerClient.Send<LocalSubscribeForNews>(_configuration, new SubscribeForNewsRequest { Email = email });
        }
    }

    internal sealed class clsUpdateManager : clsLicenseServerService
    {
        public clsUpdateManager(ProjectOptionsManualProtection configuration)
            : base(configuration)
        {
        }

        public LocalProductUpdates Execute()
        {
            // The request is created with no properties set here, so it carries only the ProjectId
            // and Version that the client stamps on it.
            return clsLicenseServerClient.Send<LocalProductUpdates>(_configuration, new CheckUpdatesRequest());
        }
    }
}
