/*
 * Provides the licensing front end that host code calls to load and query trial and license state,
 * and to run activation, registration, renewal, deregistration, update checks and registration
 * popups. Initialization loads the protected product configuration, starts a one-time background
 * checksum check and reads the encrypted trial and registration state files into two fields.
 * LoadLocalState then starts a second background thread that handles command-line requests,
 * optional virtual machine blocking, saved registrations, launch-time popups and periodic server
 * license validation. Almost every public method first calls WaitInitialization, which polls until
 * Initialization has finished. The fields m_objLocalActivation and m_objLocalRegistration are
 * shared by all methods, and each operation replaces or clears them as its result.
 */
using WeldaLio;
using WeldaLio.BusinessLogic.Factories;
using WeldaLio.Bo;
using WeldaLio.Bo.Core;
using WeldaLio.Bo.Core.Local;
using WeldaLio.Bo.PluginsXml;
using WeldaLio.BusinessLogic.Implementation;
using WeldaLio.Constants;
using WeldaLio.Services;
using WeldaLio.Services.Wrappers;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Web;
using System.Xml.Serialization;
using PopupType = WeldaLio.Constants.PopupType;
using ProtectionScheme = WeldaLio.Bo.ProtectionScheme;

namespace WeldaLio.BusinessLogic.Implementation
{
    /// <summary>
    /// clsProductAdapter 
    /// </summary>
    internal sealed class clsProductAdapter2
    {
        /// <summary>
        /// Trial activation state for this machine. GetLocalInfo fills it from the trial state
        /// file, and the trial activation methods replace it with each server result.
        /// ClientDeactivateSoftware sets it back to null. Trial queries treat it as present only
        /// when its response code is Ok or TrialIsExpired.
        /// </summary>
        private LocalActivation m_objLocalActivation;
        /// <summary>
        /// Registration state for this machine. It comes from the registration state file, from the
        /// local state manager, or from each registration call's out value. Renewal and validation
        /// replace only its LicenseInfo, and deregistration sets it to null.
        /// </summary>
        private LocalRegistration m_objLocalRegistration;
        /// <summary>
        /// Shows error messages with the product name and the popup close setting from the
        /// configuration. It is created in Initialization, so calls that report errors must run
        /// after Initialization.
        /// </summary>
        private clsErrorManager m_objErrorManager;
        /// <summary>
        /// Product configuration loaded in Initialization. Nearly every method reads it after
        /// WaitInitialization, including keys, platform type, version, trial settings and popup
        /// settings.
        /// </summary>
        private ProjectOptionsManualProtection m_objProtectedProductConfiguration;
        /// <summary>
        /// Set when the background license verification thread finishes. LoadLocalState reads it so
        /// the thread is not started again once verification is done.
        /// </summary>
        private bool m_blnInitializationHasCompleted;
        /// <summary>
        /// Set as the last step of Initialization. WaitInitialization polls this flag and nothing
        /// else, so no public query proceeds until the configuration and local state files have
        /// been read.
        /// </summary>
        private bool m_blnIsInitialized;

        /// <summary>
        /// License verification has completed
        /// </summary>
        public bool InitializationHasCompleted
        {
            get
            {
                return this.m_blnInitializationHasCompleted;
            }
            set
            {
                // The setter locks on the same object that starts the verification thread. The
                // getter reads the field without taking the lock.
                lock (this.m_objThreadStarter)
                {
                    this.m_blnInitializationHasCompleted = value;
                }
            }
        }

        /// <summary>
        /// Popups settings
        /// </summary>
        public PopupsSettingsV2 PopupsSettingsV2
        {
            get
            {
                // Reads the configuration directly, without WaitInitialization. If this runs
                // before Initialization has loaded the configuration, it dereferences null.
                return this.m_objProtectedProductConfiguration.PopupsSettingsV2;
            }
        }

        #region Project info

        /// <summary>
        /// Project id
        /// </summary>
        /// <returns>Project ID</returns>
        public Guid ProjectId()
        {
            // Reads the configuration without waiting, so it is only meaningful after
            // Initialization.
            return this.m_objProtectedProductConfiguration.ProjectId;
        }

        #endregion

        #region Activation

        /// <summary>
        /// Инициализация
        /// </summary>
        public void Initialization()
        {
            // Makes Initialization idempotent. A second call returns before the checksum thread,
            // the configuration load and the state files are touched again.
            if (this.m_blnIsInitialized)
            {
                return;
            }

            // Starts the checksum check first, so it runs on its own thread while the
            // configuration and state files load here.
            this.ValidateChecksum();

            // Any exception from the configuration reader is discarded, and the field keeps
            // whatever value it held before.
            try
            {
                this.m_objProtectedProductConfiguration = clsProductConfigurationReader.Load();
            }
            catch ( Exception )
            {
            }

            // The error manager must exist before GetLocalInfo and every later call that reports
            // errors, because all of them use it.
            this.m_objErrorManager = new clsErrorManager(this.m_objProtectedProductConfiguration.ProductName,
                this.m_objProtectedProductConfiguration.PopupsSettingsV2.HowToClose);
            this.GetLocalInfo();
            // Setting the flag last releases every thread blocked in WaitInitialization only after
            // both local state fields have been loaded.
            this.m_blnIsInitialized = true;
        }

        /// <summary>
        /// Validate checksum
        /// </summary>
        private void ValidateChecksum()
        {
            // m_objInitialization is a StartThreadOnce used only for the checksum thread. Once
            // started, later calls return here and no second check runs.
            if (this.m_objInitialization.IsStarted())
            {
                return;
            }

            // TerminateRunningApp runs on a separate thread, so Initialization does not wait for
            // the checksum result.
            this.m_objInitialization.Start(new ThreadStart(this.TerminateRunningApp));
        }

        /// <summary>
        /// Terminate
        /// </summary>
        private void TerminateRunningApp()
        {
            // The checksum of the entry assembly is passed to the validator. On a mismatch,
            // Environment.Exit ends the whole process with code 0, whatever any other thread is
            // doing.
            if (!clsChecksumValidator.IsValid(clsEntryAssemblyWrapper.GetChecksum()))
            {
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// Body of the thread that LoadLocalState starts. It waits for Initialization, and after
        /// that its order matters. Command-line handling and the virtual machine check can end the
        /// process before any popup appears. The stored registrations load before the popup
        /// analysis because that analysis reads IsLicenseValid.
        /// </summary>
        private void StartLicenseVerification()
        {
            this.WaitInitialization();

            // A recognised command-line request is treated as the whole run. The completion flag
            // is set, and the process exits with code 0 after the result has been printed to the
            // console.
            if (this.ProcessCommandLine())
            {
                this.InitializationHasCompleted = true;
                Environment.Exit(0);
                return;
            }

            // The detector runs only when the configuration enables this blocking. The &&
            // short-circuits, so the detector is never created otherwise.
            if (this.m_objProtectedProductConfiguration.ProtectionBlockings.InsideVirtualMachineDetected &&
                this.VirtualMachineDetected())
            {
                this.InitializationHasCompleted = true;
                Environment.Exit(0);
                return;
            }

            clsLocalStateManager localStateManager = new clsLocalStateManager(this.m_objProtectedProductConfiguration);
            localStateManager.Load();

            LocalRegistration objLocalRegistration;
            // Both loaders may succeed. Because the semi-online load runs second, its registration
            // overwrites the offline one. When neither succeeds, the registration read by
            // GetLocalInfo stays in place.
            if (localStateManager.LoadOfflineLocalRegistration(out objLocalRegistration))
            {
                this.m_objLocalRegistration = objLocalRegistration;
            }
            if (localStateManager.LoadSemiOnlineLocalRegistration(out objLocalRegistration))
            {
                this.m_objLocalRegistration = objLocalRegistration;
            }

            // Popup decisions come before server validation. The trial activation popup is handled
            // first, then the registration prompt, and each can block this thread while its window
            // is shown.
            AnalyzeProtectionActions();
            AnalyzeTrialPeriodConfiguration();

            // Server validation runs only for a registration with LicenseInfo and an accepted
            // response code. Its return value is discarded here, but it can replace the in-memory
            // LicenseInfo.
            if (IsLicenseValid())
            {
                ValidateLicense();
            }

            // Marks verification as finished, so a later LoadLocalState call does not start
            // another verification thread.
            this.InitializationHasCompleted = true;
        }

        /// <summary>
        /// Reads the encrypted local state files into the two state fields during Initialization.
        /// It does nothing when the configuration is null, because every path, key and setting
        /// comes from it.
        /// </summary>
        private void GetLocalInfo()
        {
            if ( this.m_objProtectedProductConfiguration == null )
            {
                return;
            }

            // This key, derived from the configured AES key, encrypts and decrypts every state
            // file this method reads or writes.
            SymmetricKey key = clsAes256EncryptionKeyService.Produce(this.m_objProtectedProductConfiguration.AesEncryptionKey);
            clsTrialActivationStateFileService trialActivationStateFileService;
            clsLocalRemoteServicesSettingService remoteServicesSettingService =
                new clsLocalRemoteServicesSettingService(this.m_objProtectedProductConfiguration.PlatformType,
                this.m_objProtectedProductConfiguration.Version);

            // The remote services settings file is written only when it is absent. An existing
            // file is never overwritten here.
            if (!remoteServicesSettingService.IsExist())
            {
                remoteServicesSettingService
                    .Save(key, clsAes256EncryptionKeyService.Produce(this.m_objProtectedProductConfiguration.RemoteServices));
            }

            // The current machine's platform bindings go to both state file loaders.
            PlatformBindings objCurrentBindings = new clsClientPlatformInformationProvider().
                         GetPlatformInformation(this.m_objProtectedProductConfiguration.PlatformType);
            // The trial state file is read only when the trial period is enabled in the
            // configuration. Otherwise m_objLocalActivation stays null, and every trial query
            // reports no activation.
            if (this.m_objProtectedProductConfiguration.TrialPeriod.Enabled)
            {
                trialActivationStateFileService =
                    new clsTrialActivationStateFileService(
                        this.m_objProtectedProductConfiguration.PlatformType,
                        this.m_objProtectedProductConfiguration.Version);
                // The loader writes straight into the field through out. On success the launch
                // counter rises by 1 and is saved at once, so each initialized process counts one
                // launch. For example, a stored value of 4 becomes 5 for this run.
                if (trialActivationStateFileService.IsExist() &&
                    trialActivationStateFileService.Load(key, objCurrentBindings,
                    out this.m_objLocalActivation))
                {
                    this.m_objLocalActivation.Launches += 1;
                    trialActivationStateFileService.Save(key, this.m_objLocalActivation);
                }
            }

            clsLocalRegistrationStateFileService localRegistrationStateFileService =
                new clsLocalRegistrationStateFileService(this.m_objProtectedProductConfiguration.PlatformType,
                    this.m_objProtectedProductConfiguration.Version);
            if (localRegistrationStateFileService.IsExist())
            {
                // The bool result is ignored. The field keeps whatever the loader wrote through
                // its out argument.
                localRegistrationStateFileService.Load(key, objCurrentBindings, out this.m_objLocalRegistration);
            }
        }

        /// <summary>
        /// Загрузка локального состояния
        /// </summary>
        public void LoadLocalState()
        {
            // m_objThreadStarter makes sure the verification thread starts at most once. The
            // completion check also stops a restart after the thread has already finished.
            if (this.m_objThreadStarter.IsStarted())
            {
                return;
            }

            if (this.InitializationHasCompleted)
            {
                return;
            }

            // The method returns at once. Callers that need the verification result must not
            // assume it is finished when LoadLocalState returns.
            this.m_objThreadStarter.Start(new ThreadStart(this.StartLicenseVerification));
        }

        /// <summary>
        /// Virtual machine detection
        /// </summary>
        /// <returns>Result</returns>
        private bool VirtualMachineDetected()
        {
            // The using block disposes the detector after Initialize and IsDetected, whichever
            // result comes back.
            using (clsVirtualMachineDetector objDetector = new clsVirtualMachineDetector())
            {
                objDetector.Initialize();
                return objDetector.IsDetected();
            }
        }

        /// <summary>
        /// Writes an error to the console
        /// </summary>
        /// <param name="strMessage">Message</param>
        private void WriteError(string strMessage)
        {
            // The resource string is used as a composite format, with the message as its argument.
            Console.WriteLine(clsEmbeddedResourceManager.GetString(550916997), strMessage);
        }

        /// <summary>
        /// Processes command line arguments
        /// </summary>
        /// <returns>Arguments were processed</returns>
        private bool ProcessCommandLine()
        {
            // Handles at most one command-line request. The checks run in this order: trial
            // activation, registration, renewal, watermark. The first one that matches runs and
            // returns true, and the caller then exits the process.
            clsCommandLineParser objParser = new clsCommandLineParser();
            // With no arguments at all, normal startup continues and no console is attached.
            if (!objParser.HasArguments())
            {
                return false;
            }

            // -1 is the Win32 value for attaching to the parent process's console, so the console
            // output below reaches the terminal that started the program.
            clsNativeMethods.AttachConsole(-1);

            if (objParser.IsTrialActivation())
            {
                ClientActivationResponseCode activationResponseCode = this.ActivateTrialLicense();
                if (activationResponseCode == ClientActivationResponseCode.Ok)
                {
                    Console.WriteLine(clsEmbeddedResourceManager.GetString(550917012));
                }
                else
                {
                    this.WriteError(activationResponseCode.ToString());
                }

                // Returns true on failure as well as success, so a failed command-line activation
                // still ends the process after printing the error.
                return true;
            }

            string strLicenseCode;
            if (objParser.IsRegistration(out strLicenseCode))
            {
                ClientRegistrationResponseCode registrationResponseCode = this.RegisterLicense(strLicenseCode);
                if (registrationResponseCode == ClientRegistrationResponseCode.Ok)
                {
                    Console.WriteLine(clsEmbeddedResourceManager.GetString(550917055));
                }
                else
                {
                    this.WriteError(registrationResponseCode.ToString());
                }

                return true;
            }

            string strRenewalCode;
            if (objParser.IsRenewal(out strRenewalCode, out strLicenseCode))
            {
                ClientRenewalResponseCode renewalResponseCode = this.RenewLicense(strRenewalCode, strLicenseCode);
                if (renewalResponseCode == ClientRenewalResponseCode.Ok)
                {
                    Console.WriteLine(clsEmbeddedResourceManager.GetString(550917080));
                }
                else
                {
                    this.WriteError(renewalResponseCode.ToString());
                }

                return true;
            }

            if (objParser.IsWatermarkRequested())
            {
                Console.WriteLine(this.m_objProtectedProductConfiguration.Watermark);
                return true;
            }

            // Arguments that match none of the four requests fall through to normal startup.
            return false;
        }

        /// <summary>
        /// Активация пробного периода
        /// </summary>
        /// <returns>Сообщение</returns>
        public ClientActivationResponseCode ActivateTrialLicense()
        {
            // Online trial activation. It is refused when no trial is configured or a usable trial
            // state already exists, and otherwise asks the activation manager without a
            // confirmation step.
            this.WaitInitialization();
            if (!this.IsActivationRequired())
            {
                return ClientActivationResponseCode.NotRequired;
            }

            if (this.TrialActivationStateExist())
            {
                return ClientActivationResponseCode.AlreadyActivated;
            }

            clsActivationManager objManager = new clsActivationManager(this.m_objProtectedProductConfiguration);
            // The result is stored even when it carries an error code. Any code other than Ok or
            // TrialIsExpired makes TrialActivationStateExist report no activation, so a failed
            // attempt can be retried.
            this.m_objLocalActivation = objManager.ExecuteWithoutConfirmation();
            if (this.m_objLocalActivation == null)
            {
                this.m_objErrorManager.ShowError(clsEmbeddedResourceManager.GetString(550917100));
                return ClientActivationResponseCode.CannotActivate;
            }

            if (this.m_objLocalActivation.ClientResponseCode != ClientActivationResponseCode.Ok)
            {
                this.m_objErrorManager.ShowError(this.m_objLocalActivation.Message);
                return this.m_objLocalActivation.ClientResponseCode;
            }

            return ClientActivationResponseCode.Ok;
        }

        /// <summary>
        /// Online and SemiOnline schemes check order codes with OrderCodeValidation. Every other
        /// scheme, including Offline, uses the Number16 validator.
        /// </summary>
        private bool ValidateOrderCode(ProtectionScheme offlineMode, string orderCode)
        {
            if (offlineMode == ProtectionScheme.Online || offlineMode == ProtectionScheme.SemiOnline)
            {
                return OrderCodeValidation.VerifyCode(orderCode);
            }
            else
            {
                return clsGenericNumber16ValidationService.IsValidCode(orderCode);
            }
        }

        /// <summary>
        /// Follows the same scheme split as ValidateOrderCode, but non-online schemes use the
        /// renewal-code check of the Number16 validator.
        /// </summary>
        private bool ValidateRenewalCode(ProtectionScheme offlineMode, string renewalCode)
        {
            if (offlineMode == ProtectionScheme.Online || offlineMode == ProtectionScheme.SemiOnline)
            {
                return OrderCodeValidation.VerifyCode(renewalCode);
            }
            else
            {
                return clsGenericNumber16ValidationService.IsValidLicRenewalCodeCode(renewalCode);
            }
        }

        /// <summary>
        /// Регистрация лицензии
        /// </summary>
        /// <returns>Сообщение</returns>
        public ClientRegistrationResponseCode RegisterLicense(string orderCode)
        {
            // Online registration. If the server reports that the computer limit is reached, the
            // user may unbind machines and the registration is retried once. Only a final Ok
            // stores the order code with LicenseUtils.
            WaitInitialization();

            clsLicenseRegistrationService objManager = new clsLicenseRegistrationService(m_objErrorManager);
            
            // The out argument replaces m_objLocalRegistration with whatever the service returns,
            // including when the result is not Ok.
            var ret = objManager.Execute(this.m_objProtectedProductConfiguration, orderCode, out m_objLocalRegistration);
            // The ComputersLimit branch relies on AssignedPlatformsBindings from the registration
            // just returned. It lets the user free seats before one more attempt.
            if (ret == ClientRegistrationResponseCode.ComputersLimit)
            {
                PlatformBindings[] objNewlyCreatedBindings = null;

                using (FormAssignedPlatforms objPlatforms = new FormAssignedPlatforms(m_objLocalRegistration.AssignedPlatformsBindings, 
                    this.PopupsSettingsV2.UseTopMostFlag))
                {
                    // If the dialog closes with anything but OK, the original ComputersLimit code
                    // is returned and nothing is unbound.
                    if (objPlatforms.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    {
                        return ret;
                    }

                    objNewlyCreatedBindings = objPlatforms.GetPlatformsToUnbind();
                }

                var deregistrationService = new LicenseDeregistrationService(this.m_objProtectedProductConfiguration);

                // Deregisters the chosen bindings under the same order code. A null result means
                // no usable reply, and the original ComputersLimit code is returned after the
                // error is shown.
                LocalUnbindManyHardware objResult = deregistrationService.Deregister(orderCode, objNewlyCreatedBindings);

                if (objResult == null)
                {
                    m_objErrorManager.ShowError(clsEmbeddedResourceManager.GetString(550916865));
                    return ret;
                }

                LocalUnbindHardwareResult res;
                // CannotDeregister is checked before WrongRequest, so when both appear the message
                // shown is the one from the first CannotDeregister result.
                if (Inhibits(objResult.UnbindResults,
                    ClientDeregisterSoftwareResponseCode.CannotDeregister, out res) ||
                    Inhibits(objResult.UnbindResults,
                    ClientDeregisterSoftwareResponseCode.WrongRequest, out res))
                {
                    m_objErrorManager.ShowError(res.Message);
                    return ret;
                }

                // A single retry. Its code, whatever it is, becomes the method's result, and no
                // further unbinding is offered.
                ret = objManager.Execute(this.m_objProtectedProductConfiguration, orderCode, out m_objLocalRegistration);
            }

            if ( ret == ClientRegistrationResponseCode.Ok )
            {
                // Only a successful registration, on the first attempt or after the retry, stores
                // the order code for GetLicenseHash.
                LicenseUtils.SaveLicenseCode(this.m_objProtectedProductConfiguration.ProjectId, orderCode);
            }

            return ret;

        }

        /// <summary>
        /// ClientDeactivateSoftwareResponseCode
        /// </summary>
        /// <returns></returns>
        public ClientDeactivateSoftwareResponseCode ClientDeactivateSoftware()
        {
            // Removes the trial activation by deleting its state file. NotActivated means no file
            // exists, and CannotDeactivate means the delete reported failure. Only success clears
            // the in-memory activation.
            this.WaitInitialization();

            clsTrialActivationStateFileService fileService =
                   new clsTrialActivationStateFileService(this.m_objProtectedProductConfiguration.PlatformType,
                           this.m_objProtectedProductConfiguration.Version);

            if (!fileService.IsExist())
            {
                return ClientDeactivateSoftwareResponseCode.NotActivated;
            }

            if (!fileService.Delete())
            {
                return ClientDeactivateSoftwareResponseCode.CannotDeactivate;
            }

            this.m_objLocalActivation = null;
            return ClientDeactivateSoftwareResponseCode.Ok;
        }


        /// <summary>
        /// ClientDeregisterSoftware
        /// </summary>
        /// <returns></returns>
        public ClientDeregisterSoftwareResponseCode ClientDeregisterSoftware()
        {
            // Deregisters this machine's license on the server, then deletes the local
            // registration and trial state files. A missing file, an unreadable file or a
            // registration without LicenseInfo all give LicenseNotFound.
            this.WaitInitialization();

            SymmetricKey key = clsAes256EncryptionKeyService.Produce(this.m_objProtectedProductConfiguration.AesEncryptionKey);

            clsLocalRegistrationStateFileService fileService =
                new clsLocalRegistrationStateFileService(this.m_objProtectedProductConfiguration.PlatformType,
                    this.m_objProtectedProductConfiguration.Version);

            if (!fileService.IsExist())
            {
                return ClientDeregisterSoftwareResponseCode.LicenseNotFound;
            }

            LocalRegistration localRegistration;
            // The loader is given null instead of the current platform bindings here.
            if (!fileService.Load(key, null, out localRegistration))
            {
                return ClientDeregisterSoftwareResponseCode.LicenseNotFound;
            }

            if (localRegistration.LicenseInfo == null)
            {
                return ClientDeregisterSoftwareResponseCode.LicenseNotFound;
            }

            var deregistrationService = new LicenseDeregistrationService(this.m_objProtectedProductConfiguration);

            // Only the bindings stored with this registration are sent, so only the current
            // machine is unbound.
            LocalUnbindManyHardware objResult = deregistrationService.Deregister(localRegistration.LicenseInfo.LicenseCode,
                new[] { localRegistration.CurrentBindings });

            if (objResult == null)
            {
                m_objErrorManager.ShowError(clsEmbeddedResourceManager.GetString(550916865));
                return ClientDeregisterSoftwareResponseCode.CannotDeregister;
            }

            LocalUnbindHardwareResult res;
            if (Inhibits(objResult.UnbindResults,
                ClientDeregisterSoftwareResponseCode.CannotDeregister, out res) ||
                Inhibits(objResult.UnbindResults,
                ClientDeregisterSoftwareResponseCode.WrongRequest, out res))
            {
                m_objErrorManager.ShowError(res.Message);
                // Returns the response code of the first failing result, which is either
                // CannotDeregister or WrongRequest.
                return res.ResponseCode;
            }

            // Both deletes ignore their results. The method reports Ok once the server has
            // accepted the deregistration.
            fileService.Delete();
            clsTrialActivationStateFileService fileService2 = new clsTrialActivationStateFileService(this.m_objProtectedProductConfiguration.PlatformType,
                            this.m_objProtectedProductConfiguration.Version);
            fileService2.Delete();

            this.m_objLocalRegistration = null;
            return ClientDeregisterSoftwareResponseCode.Ok;
        }

        /// <summary>
        /// Finds the first unbind result whose response code equals responseCode and returns it
        /// through objresult. An empty sequence gives false with objresult null. For results with
        /// codes Ok, WrongRequest and CannotDeregister, asking for WrongRequest returns the second
        /// item.
        /// </summary>
        private static bool Inhibits(IEnumerable<LocalUnbindHardwareResult> localUnbindHardwareResults,
            ClientDeregisterSoftwareResponseCode responseCode, out LocalUnbindHardwareResult objresult)
        {
            objresult = null;
            foreach (LocalUnbindHardwareResult item in localUnbindHardwareResults)
            {
                if (item.ResponseCode == responseCode)
                {
                    objresult = item;
                    return true;
                }
            }

            return false;
        }        

        /// <summary>
        /// Продление лицензии
        /// </summary>
        /// <param name="strRenewalCode">строка - код продления</param>
        /// <param name="strLicenseCode">строка - код лицензии</param>
        /// <returns>Сообщение</returns>
        public ClientRenewalResponseCode RenewLicense(string strRenewalCode, string strLicenseCode)
        {
            // Online renewal. Both codes are checked against the protection scheme before any
            // server call. A successful result replaces the registration's LicenseInfo and writes
            // the registration file again.
            this.WaitInitialization();

            // The renewal code is checked before the license code, so when both are bad the caller
            // gets WrongRenewalCode.
            if (!ValidateRenewalCode(this.m_objProtectedProductConfiguration.ProtectionScheme, strRenewalCode))
            {
                this.m_objErrorManager.ShowError(clsEmbeddedResourceManager.GetString(550916900));
                return ClientRenewalResponseCode.WrongRenewalCode;
            }

            if (!ValidateOrderCode(this.m_objProtectedProductConfiguration.ProtectionScheme, strLicenseCode))
            {
                this.m_objErrorManager.ShowError(clsEmbeddedResourceManager.GetString(550916943));
                return ClientRenewalResponseCode.WrongLicenseCode;
            }

            clsRenewalManager objManager = new clsRenewalManager(this.m_objProtectedProductConfiguration);
            LocalRenewal Result = objManager.Execute(strRenewalCode, strLicenseCode);
            if (Result == null)
            {
                this.m_objErrorManager.ShowError(clsEmbeddedResourceManager.GetString(550916950));
                return ClientRenewalResponseCode.CannotRenew;
            }

            if (Result.ClientResponseCode != ClientRenewalResponseCode.Ok)
            {
                // Uses the server message when there is one, and otherwise the name of the
                // response code, so the user always sees some text.
                this.m_objErrorManager.ShowError(string.IsNullOrEmpty(Result.Message) ? 
                    Result.ClientResponseCode.ToString() : Result.Message);
                return Result.ClientResponseCode;
            }

            // Assumes an in-memory registration exists. It keeps the rest of the registration and
            // replaces only LicenseInfo, then saves it under the configured AES key.
            this.m_objLocalRegistration.LicenseInfo = Result.LicenseInfo;
            clsLocalRegistrationStateFileService objFileService =
                new clsLocalRegistrationStateFileService(this.m_objProtectedProductConfiguration.PlatformType,
                    this.m_objProtectedProductConfiguration.Version);
            objFileService.Save(clsAes256EncryptionKeyService.Produce(this.m_objProtectedProductConfiguration.AesEncryptionKey),
                this.m_objLocalRegistration);
            return ClientRenewalResponseCode.Ok;

        }


        /// <summary>
        /// Подписка на новости подукта
        /// </summary>
        /// <param name="email"></param>
        /// <returns></returns>
        public ClientSubscribeForNewsResponseCode ClientSubscribeForNews(string email)
        {
            // Checks the email format locally before any server call. A null result means no reply
            // and gives CannotSubscribe. Otherwise the server's code is returned, and its message
            // is shown when the code is not Ok.
            this.WaitInitialization();

            if (!TextValidation.IsEmailValid(email))
            {
                this.m_objErrorManager.ShowError(clsEmbeddedResourceManager.GetString(550916761));
                return ClientSubscribeForNewsResponseCode.WrongEmail;
            }

            var objManager = new clsNewsSubscriptionService(this.m_objProtectedProductConfiguration);
            LocalSubscribeForNews Result = objManager.Execute(email);
            if (Result == null)
            {
                this.m_objErrorManager.ShowError(clsEmbeddedResourceManager.GetString(550916770));
                return ClientSubscribeForNewsResponseCode.CannotSubscribe;
            }

            if (Result.ClientResponseCode != ClientSubscribeForNewsResponseCode.Ok)
            {
                this.m_objErrorManager.ShowError(Result.Message);
                return Result.ClientResponseCode;
            }

            return ClientSubscribeForNewsResponseCode.Ok;
        }

        /// <summary>
        /// Validate license
        /// </summary>
        /// <returns>Result</returns>
        private ClientLicenseValidationResponseCode ValidateLicense()
        {
            // Revalidates the license with the server, at most once per LicenseValidationDays. A
            // recent record in the validation file skips the call, and a new result is saved and
            // replaces LicenseInfo.
            if (!IsLicenseValid())
            {
                return ClientLicenseValidationResponseCode.LicenseIsNotAvailable;
            }

            if (this.m_objLocalRegistration.LicenseInfo == null)
            {
                return ClientLicenseValidationResponseCode.WrongRequest;
            }

            // The license itself can turn this feature off, giving FeatureIsDisabled without
            // touching the file or the server.
            if (!this.m_objLocalRegistration.LicenseInfo.UseLicenseValidation)
            {
                return ClientLicenseValidationResponseCode.FeatureIsDisabled;
            }

            SymmetricKey key = clsAes256EncryptionKeyService.Produce(this.m_objProtectedProductConfiguration.AesEncryptionKey);
            clsLocalLicenseValidationService fileService =
                new clsLocalLicenseValidationService(this.m_objProtectedProductConfiguration.PlatformType,
                    this.m_objProtectedProductConfiguration.Version);

            LocalLicenseValidation localLicenseValidation;

            // The out value of Load is used whether or not the call succeeded. A null record, or a
            // day count of 0 or less, forces a server call.
            if (fileService.IsExist())
            {
                fileService.Load(key, out localLicenseValidation);
                if (localLicenseValidation != null && this.m_objLocalRegistration.LicenseInfo.LicenseValidationDays > 0)
                {
                    int days = this.m_objLocalRegistration.LicenseInfo.LicenseValidationDays;
                    // Example: with LicenseValidationDays 7 and a record saved 2 days ago, the
                    // saved date plus 7 days is still later than the current UTC time, so
                    // AlreadyValidated is returned.
                    if (localLicenseValidation.Date.AddDays(days) > DateTime.UtcNow)
                    {
                        return ClientLicenseValidationResponseCode.AlreadyValidated;
                    }
                }
            }

            clsLicenseValidationService objManager = new clsLicenseValidationService(this.m_objProtectedProductConfiguration);
            localLicenseValidation = objManager.Execute(this.m_objLocalRegistration.LicenseInfo.LicenseCode);
            if (localLicenseValidation == null)
            {
                // Without a reply, the stored record and LicenseInfo are left unchanged.
                return ClientLicenseValidationResponseCode.CannotValidate;
            }

            // The new record is saved before LicenseInfo is replaced, so the next run measures its
            // interval from this validation. The server's code is returned as it is.
            fileService.Save(key, localLicenseValidation);
            this.m_objLocalRegistration.LicenseInfo = localLicenseValidation.LicenseInfo;
            return localLicenseValidation.ClientResponseCode;
        }

        /// <summary>
        /// Returns the TypeId of the license type. It returns -1 when there is no accepted
        /// registration or when LicenseInfo or LicenseType is missing.
        /// </summary>
        public int GetLatestUserDataStructVersion()
        {
            this.WaitInitialization();
            if (!IsLicenseValid())
            {
                return -1;
            }

            if (this.m_objLocalRegistration.LicenseInfo == null)
            {
                return -1;
            }

            if (this.m_objLocalRegistration.LicenseInfo.LicenseType == null)
            {
                return -1;
            }

            return this.m_objLocalRegistration.LicenseInfo.LicenseType.TypeId;
        }

        public string GetLicenseHash()
        {
            this.WaitInitialization();
            string ret;
            // Reads the license code that LicenseUtils stored under the project id. It returns an
            // empty string when none is stored.
            if (LicenseUtils.GetLicense(this.m_objProtectedProductConfiguration.ProjectId, out ret))
                return ret;
            return String.Empty;
        }

        /// <summary>
        /// This and the other date getters return DateTime.MinValue when the data is missing, so
        /// callers must test for that value and not for null.
        /// </summary>
        public DateTime GetOrderDate()
        {
            this.WaitInitialization();
            if (this.m_objLocalRegistration == null)
            {
                return DateTime.MinValue;
            }

            if (this.m_objLocalRegistration.OrderInfo == null)
            {
                return DateTime.MinValue;
            }

            return this.m_objLocalRegistration.OrderInfo.OrderDate;
        }

        public DateTime GetTrialActivationDate()
        {
            this.WaitInitialization();
            if (!TrialActivationStateExist())
            {
                return DateTime.MinValue;
            }

            // Returns AllowedStartDate, the start of the allowed trial window, as the activation
            // date.
            return this.m_objLocalActivation.AllowedStartDate;
        }

        public DateTime getRegistrationDate()
        {
            this.WaitInitialization();
            if (this.m_objLocalRegistration == null)
            {
                return DateTime.MinValue;
            }

            return this.m_objLocalRegistration.Date;
        }

        public DateTime getLicenseFirstRegistrationDate()
        {
            this.WaitInitialization();
            if (this.m_objLocalRegistration == null)
            {
                return DateTime.MinValue;
            }

            if (this.m_objLocalRegistration.LicenseInfo == null)
            {
                return DateTime.MinValue;
            }

            return this.m_objLocalRegistration.LicenseInfo.FirstRegistrationDate;
        }

        public DateTime GetLicenseExpiresOnDate()
        {
            this.WaitInitialization();
            if (this.m_objLocalRegistration == null)
            {
                return DateTime.MinValue;
            }

            if (this.m_objLocalRegistration.LicenseInfo == null)
            {
                return DateTime.MinValue;
            }

            if (this.m_objLocalRegistration.LicenseInfo.LicenseExpiresOnDate == null)
            {
                return DateTime.MinValue;
            }

            // LicenseExpiresOnDate is nullable, so .Value is reached only after the null check
            // above.
            return this.m_objLocalRegistration.LicenseInfo.LicenseExpiresOnDate.Value;
        }

        public DateTime GetExpiresOnDate()
        {
            this.WaitInitialization();
            // Reads the configuration's own Date, not anything from the registration, so it has a
            // value even without a license.
            return this.m_objProtectedProductConfiguration.Date;
        }

        public DateTime GetSupportExpiresOnDate()
        {
            this.WaitInitialization();
            if (this.m_objLocalRegistration == null)
            {
                return DateTime.MinValue;
            }

            if (this.m_objLocalRegistration.LicenseInfo == null)
            {
                return DateTime.MinValue;
            }

            if (this.m_objLocalRegistration.LicenseInfo.SupportExpiresOnDate == null)
            {
                return DateTime.MinValue;
            }

            return this.m_objLocalRegistration.LicenseInfo.SupportExpiresOnDate.Value;
        }

        public string GetExpiresByProductVersion()
        {
            this.WaitInitialization();
            if (this.m_objLocalRegistration == null)
            {
                return string.Empty;
            }

            if (this.m_objLocalRegistration.LicenseInfo == null)
            {
                return string.Empty;
            }

            if (this.m_objLocalRegistration.LicenseInfo.SupportExpiresByProductVersionExpiresOn == null)
            {
                return string.Empty;
            }

            // Returns the Version of the product-version limit on support, or an empty string when
            // any part of the chain is null.
            return this.m_objLocalRegistration.LicenseInfo.SupportExpiresByProductVersionExpiresOn.Version;
        }

        public string GetPublicProductVersion()
        {
            this.WaitInitialization();
            if (this.m_objProtectedProductConfiguration.PublicProductVersion == null)
            {
                return string.Empty;
            }

            // The public version object may be absent in the configuration, which gives an empty
            // string.
            return this.m_objProtectedProductConfiguration.PublicProductVersion.Version;
        }

        public string GetCustomerName()
        {
            this.WaitInitialization();
            if (this.m_objLocalRegistration == null)
            {
                return string.Empty;
            }

            if (this.m_objLocalRegistration.OrderInfo == null)
            {
                return string.Empty;
            }

            return this.m_objLocalRegistration.OrderInfo.CustomerName;
        }

        public string GetCustomerEmail()
        {
            this.WaitInitialization();
            if (this.m_objLocalRegistration == null)
            {
                return string.Empty;
            }

            if (this.m_objLocalRegistration.OrderInfo == null)
            {
                return string.Empty;
            }

            return this.m_objLocalRegistration.OrderInfo.CustomerEmail;
        }

        /// <summary>
        /// Returns the whole days between first registration and license expiry, or -1 when any
        /// date is missing.
        /// </summary>
        public int GetRegistrationValidityPeriodInDays()
        {
            this.WaitInitialization();
            if (this.m_objLocalRegistration == null)
            {
                return -1;
            }

            if (this.m_objLocalRegistration.LicenseInfo == null)
            {
                return -1;
            }

            if (this.m_objLocalRegistration.LicenseInfo.LicenseExpiresOnDate == null)
            {
                return -1;
            }

            // The cast truncates toward zero. Expiry 365 days and 12 hours after first
            // registration gives 365.
            return (int)(this.m_objLocalRegistration.LicenseInfo.LicenseExpiresOnDate.Value
                - this.m_objLocalRegistration.LicenseInfo.FirstRegistrationDate).TotalDays;
        }

        /// <summary>
        /// Whole days from now, in UTC, until license expiry. -1 means there is no expiry data, not
        /// that the license has lapsed.
        /// </summary>
        public int GetDaysLeftBeforeLicenseExpiresOnDate()
        {
            this.WaitInitialization();
            if (this.m_objLocalRegistration == null)
            {
                return -1;
            }

            if (this.m_objLocalRegistration.LicenseInfo == null)
            {
                return -1;
            }

            if (this.m_objLocalRegistration.LicenseInfo.LicenseExpiresOnDate == null)
            {
                return -1;
            }

            DateTime dt = DateTime.UtcNow;
            // Truncation toward zero means 2.7 days left gives 2, and 0.4 days past expiry also
            // gives 0. RegistrationLicenseExpired therefore treats the final partial day as
            // expired.
            return (int)(this.m_objLocalRegistration.LicenseInfo.LicenseExpiresOnDate.Value - dt).TotalDays;
        }

        public int GetSupportValidityPeriodInDays()
        {
            this.WaitInitialization();
            if (this.m_objLocalRegistration == null)
            {
                return -1;
            }

            if (this.m_objLocalRegistration.LicenseInfo == null)
            {
                return -1;
            }

            if (this.m_objLocalRegistration.LicenseInfo.SupportExpiresOnDate == null)
            {
                return -1;
            }

            // Uses the same truncating day count as the license period, but measures to the
            // support expiry date.
            return (int)(this.m_objLocalRegistration.LicenseInfo.SupportExpiresOnDate.Value
                - this.m_objLocalRegistration.LicenseInfo.FirstRegistrationDate).TotalDays;
        }

        public int GetSupportDaysLeftBeforeLicenseExpiresOnDate()
        {
            this.WaitInitialization();
            if (this.m_objLocalRegistration == null)
            {
                return -1;
            }

            if (this.m_objLocalRegistration.LicenseInfo == null)
            {
                return -1;
            }

            if (this.m_objLocalRegistration.LicenseInfo.SupportExpiresOnDate == null)
            {
                return -1;
            }

            DateTime dt = DateTime.UtcNow;
            // A support expiry 1.5 days away gives 1, and a support expiry 1.5 days past gives -1.
            return (int)(this.m_objLocalRegistration.LicenseInfo.SupportExpiresOnDate.Value - dt).TotalDays;
        }

        /// <summary>
        /// The Offline scheme gets the offline renewal purchase link. Online, SemiOnline and any
        /// other scheme all get the standard renewal link.
        /// </summary>
        public string GetRenewalPagePurchaseUrl()
        {
            this.WaitInitialization();
            if (this.m_objProtectedProductConfiguration.ProtectionScheme == ProtectionScheme.Online ||
            this.m_objProtectedProductConfiguration.ProtectionScheme == ProtectionScheme.SemiOnline)
            {
                return this.PopupsSettingsV2.Purchases.Renewals;
            }
            else if (this.m_objProtectedProductConfiguration.ProtectionScheme == ProtectionScheme.Offline)
            {
                return this.PopupsSettingsV2.Purchases.OfflineRenewals;
            }
            else
            {
                return this.PopupsSettingsV2.Purchases.Renewals;
            }
        }

        /// <summary>
        /// Chooses the license purchase link by the same scheme rule as GetRenewalPagePurchaseUrl.
        /// </summary>
        public string GetLicensesPurchaseUrl()
        {
            this.WaitInitialization();
            if (this.m_objProtectedProductConfiguration.ProtectionScheme == ProtectionScheme.Online ||
                this.m_objProtectedProductConfiguration.ProtectionScheme == ProtectionScheme.SemiOnline)
            {
                return this.PopupsSettingsV2.Purchases.Licenses;
            }
            else if (this.m_objProtectedProductConfiguration.ProtectionScheme == ProtectionScheme.Offline)
            {
                return this.PopupsSettingsV2.Purchases.OfflineLicenses;
            }
            else
            {
                return this.PopupsSettingsV2.Purchases.Licenses;
            }
        }

        public string GetProductName()
        {
            this.WaitInitialization();
            return this.m_objProtectedProductConfiguration.ProductName;
        }

        public string GetProjectName()
        {
            this.WaitInitialization();
            return this.m_objProtectedProductConfiguration.ProjectName;
        }

        /// <summary>
        /// Returns the license code from the in-memory registration. It does not use the code
        /// stored by LicenseUtils.
        /// </summary>
        public string GetKeyCode()
        {
            this.WaitInitialization();
            if (this.m_objLocalRegistration == null)
            {
                return string.Empty;
            }

            if (this.m_objLocalRegistration.LicenseInfo == null)
            {
                return string.Empty;
            }

            return this.m_objLocalRegistration.LicenseInfo.LicenseCode;
        }

        /// <summary>
        /// GetWatermark
        /// </summary>
        /// <returns></returns>
        public string GetWatermark()
        {
            this.WaitInitialization();
            return this.m_objProtectedProductConfiguration.Watermark;
        }

        #endregion

        /// <summary>
        /// Новый код для активации ТП на удаленном компьютере
        /// </summary>
        /// <param name="strExportFilePath">strExportFilePath</param>
        /// <returns>Сообщение</returns>
        public ClientActivationRequestResponseCode ActivateTrialLicense(string strExportFilePath)
        {
            // First step of offline trial activation. It writes an activation request to the given
            // file for use on another computer, and fails early when no trial is configured or a
            // trial state already exists.
            this.WaitInitialization();
            if (!this.IsActivationRequired())
            {
                return ClientActivationRequestResponseCode.NotRequired;
            }

            if (this.TrialActivationStateExist())
            {
                return ClientActivationRequestResponseCode.AlreadyActivated;
            }

            clsActivationManager objManager = new clsActivationManager(this.m_objProtectedProductConfiguration);
            byte[] Request = objManager.GetRequest();
            // Save returns false on failure. The request bytes are not kept anywhere else, so the
            // step has to be repeated.
            if (!clsCertificateDataBuilder.Save(strExportFilePath, Request))
            {
                return ClientActivationRequestResponseCode.CannotCreateCertificate;
            }

            return ClientActivationRequestResponseCode.Ok;
        }

        /// <summary>
        /// Activate
        /// </summary>
        /// <param name="strExportFilePath">strExportFilePath</param>
        /// <returns></returns>
        public ClientActivationResponseCode ActivateTrialLicense2(string strExportFilePath)
        {
            // Second step of offline trial activation. It reads the request or answer file and has
            // the activation manager turn it into the trial activation state. The result is stored
            // even when its code is not Ok.
            this.WaitInitialization();
            if (!this.IsActivationRequired())
            {
                return ClientActivationResponseCode.NotRequired;
            }

            if (this.TrialActivationStateExist())
            {
                return ClientActivationResponseCode.AlreadyActivated;
            }

            // A missing file and a file the certificate builder cannot read both give
            // WrongRequest.
            if (!File.Exists(strExportFilePath))
            {
                return ClientActivationResponseCode.WrongRequest;
            }

            byte[] objRequest;
            if (!clsCertificateDataBuilder.Load(strExportFilePath, out objRequest))
            {
                return ClientActivationResponseCode.WrongRequest;
            }

            clsActivationManager objManager = new clsActivationManager(this.m_objProtectedProductConfiguration);
            this.m_objLocalActivation = objManager.Execute(objRequest);
            if (this.m_objLocalActivation == null)
            {
                this.m_objErrorManager.ShowError(clsEmbeddedResourceManager.GetString(550917100));
                return ClientActivationResponseCode.CannotActivate;
            }

            if (this.m_objLocalActivation.ClientResponseCode != ClientActivationResponseCode.Ok)
            {
                this.m_objErrorManager.ShowError(this.m_objLocalActivation.Message);
                return this.m_objLocalActivation.ClientResponseCode;
            }

            return ClientActivationResponseCode.Ok;
        }

        /// <summary>
        /// Регистрация лицензии
        /// </summary>
        /// <param name="strExportFilePath">строка - путь к файлу запроса</param>
        /// <param name="orderCode"></param>
        /// <returns>Сообщение</returns>
        public ClientRegistrationRequestResponseCode RegisterLicense(string strExportFilePath, string orderCode)
        {
            // First step of offline registration. The order code is always checked with
            // OrderCodeValidation, whatever the protection scheme. The code is stored in
            // LicenseUtils as soon as the request file is written, before any answer has been
            // imported.
            WaitInitialization();

            if (!OrderCodeValidation.VerifyCode(orderCode))
            {
                return ClientRegistrationRequestResponseCode.WrongLicenseCode;
            }

            clsRegistrationManager objManager = new clsRegistrationManager(this.m_objProtectedProductConfiguration);
            byte[] Request = objManager.GetRequest(orderCode);
            if (!clsCertificateDataBuilder.Save(strExportFilePath, Request))
            {
                return ClientRegistrationRequestResponseCode.CannotCreateCertificate;
            }

            LicenseUtils.SaveLicenseCode(this.m_objProtectedProductConfiguration.ProjectId, orderCode);

            return ClientRegistrationRequestResponseCode.Ok;
        }

        /// <summary>
        /// Регистрация лицензии
        /// </summary>
        /// <param name="strImportFilePath">строка - путь к файлу ответа</param>
        /// <returns>Сообщение</returns>
        public ClientRegistrationResponseCode RegisterLicenseStep2(string strImportFilePath)
        {
            // Second step of offline registration. It loads the answer file and replaces the
            // in-memory registration with the result. A null result also replaces it, after which
            // IsLicenseValid reports false.
            WaitInitialization();

            if (!File.Exists(strImportFilePath))
            {
                return ClientRegistrationResponseCode.WrongRequest;
            }

            byte[] objAnswer;
            if (!clsCertificateDataBuilder.Load(strImportFilePath, out objAnswer))
            {
                return ClientRegistrationResponseCode.WrongRequest;
            }

            clsRegistrationManager objManager = new clsRegistrationManager(this.m_objProtectedProductConfiguration);
            this.m_objLocalRegistration = objManager.Execute(objAnswer);
            if (this.m_objLocalRegistration == null)
            {
                this.m_objErrorManager.ShowError(clsEmbeddedResourceManager.GetString(550916824));
                return ClientRegistrationResponseCode.CannotRegister;
            }

            if (this.m_objLocalRegistration.ClientResponseCode != ClientRegistrationResponseCode.Ok)
            {
                this.m_objErrorManager.ShowError(this.m_objLocalRegistration.Message);
                return this.m_objLocalRegistration.ClientResponseCode;
            }

            return ClientRegistrationResponseCode.Ok;
        }

        /// <summary>
        /// Продление лицензии
        /// </summary>
        /// <param name="strExportFilePath">строка - путь к файлу запроса</param>
        /// <param name="strRenewalCode">строка - код продления</param>
        /// <param name="strLicenseCode">строка - код лицензии</param>
        /// <returns>Сообщение</returns>
        public ClientRenewalRequestResponseCode RenewLicense(string strExportFilePath, string strRenewalCode, string strLicenseCode)
        {
            // First step of offline renewal. Both codes are checked with OrderCodeValidation, the
            // license code first. The request is built with the license code before the renewal
            // code.
            WaitInitialization();

            if (!OrderCodeValidation.VerifyCode(strLicenseCode))
            {
                return ClientRenewalRequestResponseCode.WrongLicenseCode;
            }

            if (!OrderCodeValidation.VerifyCode(strRenewalCode))
            {
                return ClientRenewalRequestResponseCode.WrongRenewalCode;
            }

            clsRenewalManager objManager = new clsRenewalManager(this.m_objProtectedProductConfiguration);
            byte[] Request = objManager.GetRequest(strLicenseCode, strRenewalCode);
            if (!clsCertificateDataBuilder.Save(strExportFilePath, Request))
            {
                return ClientRenewalRequestResponseCode.CannotCreateCertificate;
            }

            return ClientRenewalRequestResponseCode.Ok;
        }

        /// <summary>
        /// Продление лицензии
        /// </summary>
        /// <param name="strImportFilePath">строка - путь к файлу ответа</param>
        /// <returns>Сообщение</returns>
        public ClientRenewalResponseCode RenewLicenseStep2(string strImportFilePath)
        {
            // Second step of offline renewal. A successful answer replaces the in-memory
            // LicenseInfo. No registration file is written in this method, so it requires an
            // existing registration.
            WaitInitialization();

            if (!File.Exists(strImportFilePath))
            {
                return ClientRenewalResponseCode.WrongRequest;
            }

            byte[] objAnswer;
            if (!clsCertificateDataBuilder.Load(strImportFilePath, out objAnswer))
            {
                return ClientRenewalResponseCode.WrongRequest;
            }

            clsRenewalManager objManager = new clsRenewalManager(this.m_objProtectedProductConfiguration);
            LocalRenewal Result = objManager.Execute(objAnswer);
            if (Result == null)
            {
                this.m_objErrorManager.ShowError(clsEmbeddedResourceManager.GetString(550916950));
                return ClientRenewalResponseCode.CannotRenew;
            }

            if (Result.ClientResponseCode != ClientRenewalResponseCode.Ok)
            {
                this.m_objErrorManager.ShowError(Result.Message);
                return Result.ClientResponseCode;
            }

            this.m_objLocalRegistration.LicenseInfo = Result.LicenseInfo;
            return ClientRenewalResponseCode.Ok;
        }

        /// <summary>
        /// Аттестация
        /// </summary>
        public void Certification()
        {
            // Opens the trial activation popup only when there is neither an accepted registration
            // nor an existing trial state. Each of those cases shows its own resource message
            // instead.
            this.WaitInitialization();
            if (this.IsLicenseValid())
            {
                m_objErrorManager.ShowError(clsEmbeddedResourceManager.GetString(550916861));
                return;
            }

            if (this.TrialActivationStateExist())
            {
                m_objErrorManager.ShowError(clsEmbeddedResourceManager.GetString(550916644));
                return;
            }

            this.ShowPopup(PopupType.TrialActivationDirectly);
        }

        /// <summary>
        /// RegisterPlugin
        /// </summary>
        public void ShowOrderCodesWindowForClientNotification()
        {
            this.WaitInitialization();
            // Opens the trial registration popup when a trial is configured in the product, and
            // the retail registration popup otherwise.
            this.ShowPopup(IsTrialPeriodConfigured() ? PopupType.TrialRegistrationDirectly :
                    PopupType.RetailRegistrationDirectly);
        }

        /// <summary>
        /// Продление лицензии
        /// </summary>
        public void ShowLicenseRenewalWindow()
        {
            this.WaitInitialization();
            this.ShowPopup(PopupType.LicenseRenewalDirectly);
        }

        /// <summary>
        /// Passes this adapter to the popup runner and blocks the caller in Wait until the runner
        /// finishes. On the verification thread, that delays the end of verification until the
        /// popup closes.
        /// </summary>
        private void ShowPopup(PopupType registrationPopupType)
        {
            clsPopup2MainThreadRunner objThreadRunner =
                        new clsPopup2MainThreadRunner(this.m_objProtectedProductConfiguration.PlatformType, registrationPopupType,
                        this.m_objProtectedProductConfiguration.Version, this);
            objThreadRunner.Start();
            objThreadRunner.Wait();
        }

        /// <summary>
        /// Проверить на обновление продукта
        /// </summary>
        /// <param name="strUpdateInfo">Массив обновлений</param>
        /// <param name="strMessage">Сообщение сервера</param>
        /// <returns>Результат проверки на обновление</returns>
        public ClientCheckUpdatesResponseCode ClientCheckUpdates(out string strUpdateInfo, out string strMessage)
        {
            // Asks the update manager for product updates and returns them as serialized XML text.
            // strMessage is set on every path: the two failure paths use resource strings, and the
            // success path uses the server message.
            WaitInitialization();
            strUpdateInfo = string.Empty;

            clsUpdateManager objManager = new clsUpdateManager(this.m_objProtectedProductConfiguration);
            LocalProductUpdates objLocalProductUpdates = objManager.Execute();
            if (objLocalProductUpdates == null)
            {
                strMessage = clsEmbeddedResourceManager.GetString(550916696);
                return ClientCheckUpdatesResponseCode.CannotCheck;
            }

            LocalProductUpdateInfo[] arrInfo = MapFrom(objLocalProductUpdates.ProductUpdateInfos);
            // A reply without an update list is reported as WrongRequest, which keeps it apart
            // from having no reply at all.
            if (arrInfo == null)
            {
                strMessage = clsEmbeddedResourceManager.GetString(550916707);
                return ClientCheckUpdatesResponseCode.WrongRequest;
            }

            foreach (LocalProductUpdateInfo t in arrInfo)
            {
                // Update change notes are HTML-decoded before serialization, so the caller gets
                // plain text.
                t.Changes = HttpUtility.HtmlDecode(t.Changes);
            }

            byte[] array = clsXmlSerializationService.Serialize(XmlSerializers.LocalProductUpdateInfos, arrInfo);
            // Encoding.Default is the process's default encoding, so the bytes are decoded with
            // it.
            strUpdateInfo = Encoding.Default.GetString(array);

            strMessage = objLocalProductUpdates.Message;
            return objLocalProductUpdates.ClientResponseCode;
        }

        /// <summary>
        /// Copies the update entries one by one and renames DatePublished to PublishDate. It
        /// returns null for null input and an empty array for an empty one.
        /// </summary>
        private static LocalProductUpdateInfo[] MapFrom(ProductUpdateInfo[] source)
        {
            if (source == null)
            {
                return null;
            }

            LocalProductUpdateInfo[] ret = new LocalProductUpdateInfo[source.Length];
            for (int i = 0; i < ret.Length; i++)
            {
                ret[i] = new LocalProductUpdateInfo
                {
                    Changes = source[i].Changes,
                    DownloadLink = source[i].DownloadLink,
                    PublishDate = source[i].DatePublished,
                    Version = source[i].Version
                };
            }
            return ret;
        }

        #region Protection blockings

        /// <summary>
        /// Reports the configuration's ChecksumChanged setting. It does not report the result of
        /// the background checksum thread.
        /// </summary>
        public bool SoftwareChecksumWasChanged()
        {
            this.WaitInitialization();
            return this.m_objProtectedProductConfiguration.ProtectionBlockings.ChecksumChanged;
        }

        #endregion


        /// <summary>
        /// Starts the checksum thread no more than once per adapter.
        /// </summary>
        private readonly StartThreadOnce m_objInitialization = new StartThreadOnce();
        /// <summary>
        /// Starts the license verification thread no more than once per adapter. The completion
        /// flag setter also locks on this object.
        /// </summary>
        private readonly StartThreadOnce m_objThreadStarter = new StartThreadOnce();

        /// <summary>
        /// Проверяет на установлен ли пробный период или нет
        /// </summary>
        /// <returns>результат</returns>
        public bool IsTrialPeriodConfigured()
        {
            // Comes only from the configuration. It does not show whether this machine has
            // activated the trial.
            this.WaitInitialization();
            return this.m_objProtectedProductConfiguration.TrialPeriod.Enabled;
        }

        /// <summary>
        /// Length of the trial period in days.
        /// </summary>
        /// <returns>Дней</returns>
        public int GetTrialDaysLeft()
        {
            // Despite the name, returns the full length of the activated trial window in days,
            // from AllowedStartDate to AllowedEndDate. It does not return the time remaining.
            this.WaitInitialization();
            return this.GetTrialValuePeriod(Dimension.Days);
        }

        /// <summary>
        /// Number of days left until the trial period expires. 
        /// </summary>
        /// <returns>Осталось дней</returns>
        public int GetTrialDaysRemaining()
        {
            this.WaitInitialization();
            // Returns the whole days from now until AllowedEndDate, or -1 when there is no trial
            // state or there is an accepted license.
            return this.GetRemainingTrialValuePeriod(Dimension.Days);
        }

        /// <summary>
        /// Количество запусков в пробном периоде
        /// </summary>
        /// <returns>Количество запусков</returns>
        public int GetAllowedLaunchesInTrialMax()
        {
            // -1 covers three cases: no trial state, no launch limit, or an accepted license that
            // makes the trial irrelevant.
            this.WaitInitialization();
            if (!this.TrialActivationStateExist())
            {
                return -1;
            }

            if (!this.m_objLocalActivation.UseLaunchesLimit)
            {
                return -1;
            }

            if (IsLicenseValid())
            {
                return -1;
            }

            return this.m_objLocalActivation.LaunchesMax;
        }

        /// <summary>
        /// Use launches
        /// </summary>
        /// <returns>Result</returns>
        public bool UseLaunchesInTrial()
        {
            this.WaitInitialization();
            if (!this.TrialActivationStateExist())
            {
                return false;
            }

            return this.m_objLocalActivation.UseLaunchesLimit;
        }

        /// <summary>
        /// Количество запусков в пробном периоде
        /// </summary>
        /// <returns>Количество запусков</returns>
        public int GetAllowedLaunchesInTrialLeft()
        {
            this.WaitInitialization();
            if (!this.TrialActivationStateExist())
            {
                return -1;
            }

            if (!this.m_objLocalActivation.UseLaunchesLimit)
            {
                return -1;
            }

            if (IsLicenseValid())
            {
                return -1;
            }
            // Launches already counts the current run, because GetLocalInfo added 1 at startup, so
            // 1 is subtracted before the difference is taken. With LaunchesMax 10 and Launches 3,
            // the result is 10 - 2 = 8. The value can go below 0 once the limit is passed.
            var ret = this.m_objLocalActivation.LaunchesMax - (this.m_objLocalActivation.Launches - 1);

            return ret;
        }

        /// <summary>
        /// Пробный период
        /// </summary>
        /// <returns>Результат</returns>
        public long GetTrialPeriod()
        {
            // Returns the configured trial length in minutes, or 0 when the trial is disabled. It
            // does not depend on any activation.
            this.WaitInitialization();
            if (!this.m_objProtectedProductConfiguration.TrialPeriod.Enabled)
            {
                return 0;
            }

            return this.m_objProtectedProductConfiguration.TrialPeriod.TrialMinutes;
        }

        /// <summary>
        /// Проверяет, истёк ли пробный период
        /// </summary>
        /// <returns>результат</returns>
        public bool IsTrialPeriodExpired()
        {
            // No trial state counts as expired, so a trial that was never activated also reports
            // true here.
            this.WaitInitialization();
            if ( !TrialActivationStateExist() )
            {
                return true;
            }

            // The launch limit is checked before the time window. GetAllowedLaunchesInTrialLeft
            // returns -1 when an accepted license exists, so with a license this check also
            // reports true.
            if (this.m_objLocalActivation.UseLaunchesLimit && GetAllowedLaunchesInTrialLeft() <= 0 )
            {
                return true;
            }

            // The minutes are truncated toward zero, so 0.9 minutes left gives 0, which already
            // counts as expired.
            long ll = (long)(this.m_objLocalActivation.AllowedEndDate - DateTime.UtcNow).TotalMinutes;
            if ( ll <= 0 )
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Converts minutes with integer division, treating a month as 30 days. 4320 minutes gives
        /// 72 hours, 3 days and 0 months, and 64800 minutes gives 1 month. Any unlisted Dimension
        /// gives 0.
        /// </summary>
        private long ConvertMinutesToDimension(long ms, Dimension scale)
        {
            switch (scale)
            {
                case Dimension.Minutes:
                    {
                        return ms;
                    }
                case Dimension.Hours:
                    {
                        return ms / 60;
                    }

                case Dimension.Days:
                    {
                        return ms / 60 / 24;
                    }

                case Dimension.Months:
                    {
                        return ms / 60 / 24 / 30;
                    }

                default:
                    {
                        return 0;
                    }
            }
        }

        /// <summary>
        /// Требуется ли активация пробного периода
        /// </summary>
        /// <returns>результат</returns>
        public bool IsActivationRequired()
        {
            // Returns the same configuration flag as IsTrialPeriodConfigured. Activation is needed
            // whenever a trial is configured, whether or not it has already been activated.
            this.WaitInitialization();
            return this.m_objProtectedProductConfiguration.TrialPeriod.Enabled;
        }

        /// <summary>
        /// Проверяет на наличие пробного периода на текущий момент
        /// </summary>
        /// <returns>Результат</returns>
        public bool TrialActivationStateExist()
        {
            this.WaitInitialization();
            if (this.m_objLocalActivation == null)
            {
                return false;
            }

            // A TrialIsExpired response still counts as an existing activation. Its dates and
            // launch counts stay readable, and a new activation is refused as AlreadyActivated.
            if (this.m_objLocalActivation.ClientResponseCode != ClientActivationResponseCode.Ok &&
                this.m_objLocalActivation.ClientResponseCode != ClientActivationResponseCode.TrialIsExpired)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Проверяет, заблокирована ли версия
        /// </summary>
        /// <returns>Результат</returns>
        public bool IsVersionBlocked()
        {
            // True only for a registration that IsLicenseValid accepts and whose last response
            // code is LicenseIsBlocked.
            this.WaitInitialization();
            if (!IsLicenseValid())
            {
                return false;
            }

            if (this.m_objLocalRegistration.ClientResponseCode !=
                ClientRegistrationResponseCode.LicenseIsBlocked)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Проверяет на истечение регистрации или нет
        /// </summary>
        /// <returns>Результат</returns>
        public bool RegistrationLicenseExpired()
        {
            this.WaitInitialization();
            if (this.m_objLocalRegistration == null)
            {
                return false;
            }

            if (this.m_objLocalRegistration.LicenseInfo == null)
            {
                return false;
            }

            if (this.m_objLocalRegistration.LicenseInfo.LicenseExpiresOnDate == null)
            {
                return false;
            }

            // The local date check comes before the server code. A day count of 0 or below,
            // including the last partial day, marks the license as expired even when the server
            // code says otherwise.
            if (this.GetDaysLeftBeforeLicenseExpiresOnDate() <= 0)
            {
                return true;
            }

            if (this.m_objLocalRegistration.ClientResponseCode !=
                ClientRegistrationResponseCode.LicenseIsExpired)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Проверяет на истечение поддержки или нет
        /// </summary>
        /// <returns>Результат</returns>
        public bool SupportPeriodExpired()
        {
            this.WaitInitialization();
            if (this.m_objLocalRegistration == null)
            {
                return false;
            }

            if (this.m_objLocalRegistration.LicenseInfo == null)
            {
                return false;
            }

            if (this.m_objLocalRegistration.LicenseInfo.SupportExpiresOnDate == null)
            {
                return false;
            }

            // Works like RegistrationLicenseExpired, but uses the support expiry date and the
            // SupportIsExpired code.
            if (this.GetSupportDaysLeftBeforeLicenseExpiresOnDate() <= 0)
            {
                return true;
            }

            if (this.m_objLocalRegistration.ClientResponseCode !=
                ClientRegistrationResponseCode.SupportIsExpired)
            {
                return false;
            }

            return true;
        }

        #region GetTrialValuePeriod

        /// <summary>
        /// Длительность пробного периода
        /// </summary>
        /// <returns>Длительность</returns>
        public int GetTrialValuePeriod(Dimension scale)
        {
            this.WaitInitialization();
            if (!this.TrialActivationStateExist())
            {
                return -1;
            }

            if (this.IsLicenseValid())
            {
                return -1;
            }

            // The result is the total window in minutes, cast to int after conversion. A 30-day
            // window gives 43200 minutes, which is 30 days or 720 hours.
            long minutesLeft = (long)(this.m_objLocalActivation.AllowedEndDate - this.m_objLocalActivation.AllowedStartDate).TotalMinutes;
            long result = this.ConvertMinutesToDimension(minutesLeft, scale);
            return (int)result;
        }

        /// <summary>
        /// Осталось ли времени в пробном периоде
        /// </summary>
        /// <returns>Осталось времени</returns>
        public int GetRemainingTrialValuePeriod(Dimension scale)
        {
            this.WaitInitialization();
            if (!this.TrialActivationStateExist())
            {
                return -1;
            }

            if (this.IsLicenseValid())
            {
                return -1;
            }

            // A window that has already ended gives a negative number of minutes. That stays
            // negative after conversion, unlike the -1 returned for missing state.
            long minutesLeft = (long)(this.m_objLocalActivation.AllowedEndDate - DateTime.UtcNow).TotalMinutes;
            long result = this.ConvertMinutesToDimension(minutesLeft, scale);
            return (int)result;
        }

        #endregion

        #region LocalRegistration

        /// <summary>
        /// Имеется ли локальная регистрация на текущий момент
        /// </summary>
        /// <returns></returns>
        public bool IsLicenseValid()
        {
            // Accepts any registration that has LicenseInfo and a last response code of Ok,
            // LicenseIsExpired, SupportIsExpired or LicenseIsBlocked. Expired and blocked licenses
            // therefore count as valid here, and the expiry and blocking checks are separate
            // methods.
            this.WaitInitialization();
            if (this.m_objLocalRegistration == null)
            {
                return false;
            }

            if (this.m_objLocalRegistration.LicenseInfo == null)
            {
                return false;
            }

            if (this.m_objLocalRegistration.ClientResponseCode == ClientRegistrationResponseCode.Ok ||
                this.m_objLocalRegistration.ClientResponseCode == ClientRegistrationResponseCode.LicenseIsExpired ||
                this.m_objLocalRegistration.ClientResponseCode == ClientRegistrationResponseCode.SupportIsExpired ||
                this.m_objLocalRegistration.ClientResponseCode == ClientRegistrationResponseCode.LicenseIsBlocked)
            {
                return true;
            }

            return false;
        }

        #endregion

        /// <summary>
        /// Shows the trial activation popup at launch only when there is no trial state and no
        /// accepted license, a trial is configured, and the activation popup setting is
        /// ShowOnLaunch.
        /// </summary>
        private void AnalyzeProtectionActions()
        {
            if (TrialActivationStateExist())
            {
                return;
            }
            if (IsLicenseValid())
            {
                return;
            }

            if (!this.m_objProtectedProductConfiguration.TrialPeriod.Enabled)
            {
                return;
            }

            if (PopupsSettingsV2.ShowActivationType == ShowActivationPopupType.DoNotShow)
            {
                return;
            }

            if (PopupsSettingsV2.ShowActivationType == ShowActivationPopupType.ShowOnLaunch)
            {
                this.Certification();
            }
        }

        /// <summary>
        /// Decides whether to show the registration prompt. The setting DoNotShow turns it off
        /// completely. With no trial and no license, or an expired trial and no license, the prompt
        /// always shows. A licensed product shows it only when the license is expired, support is
        /// expired or the version is blocked.
        /// </summary>
        private void AnalyzeTrialPeriodConfiguration()
        {
            if (PopupsSettingsV2.ShowRegistrationType == ShowRegistrationPopupType.DoNotShow)
            {
                return;
            }

            if (IsTrialPeriodConfigured() == false && IsLicenseValid() == false)
            {
                ShowOrderCodesWindowForClientNotification();
                return;
            }
            else if (IsTrialPeriodExpired() == true && IsLicenseValid() == false)
            {
                ShowOrderCodesWindowForClientNotification();
                return;
            }
            else if (IsLicenseValid() == true)
            {
                if (RegistrationLicenseExpired() || SupportPeriodExpired() || IsVersionBlocked())
                {
                    ShowOrderCodesWindowForClientNotification();
                }

                return;
            }

            // This point is reached only with a trial configured, the trial not expired and no
            // accepted license. The setting ShowWhenTrialIsFinished shows nothing here, because
            // the expired case is handled above.
            if (PopupsSettingsV2.ShowRegistrationType == ShowRegistrationPopupType.ShowWhenTrialIsFinished)
            {
                // nothing to do...
            }
            else if (PopupsSettingsV2.ShowRegistrationType == ShowRegistrationPopupType.ShowOnEachLaunchX)
            {
                // ShowRegistrationTypeValue must have a value here, because .Value on an empty
                // nullable throws. The prompt shows when the launch counter has reached the limit.
                if (clsAppLaunchCountingService.IsLimitReached(this.m_objProtectedProductConfiguration.Version,
                    this.m_objProtectedProductConfiguration.PopupsSettingsV2.ShowRegistrationTypeValue.Value))
                {
                    ShowOrderCodesWindowForClientNotification();
                }

                // The launch counter rises on every launch in this mode, whether or not the prompt
                // was shown.
                clsAppLaunchCountingService.Increase(this.m_objProtectedProductConfiguration.Version);
            }
            else if (PopupsSettingsV2.ShowRegistrationType == ShowRegistrationPopupType.ShowOnEachDayX)
            {
                if (clsAppAsyncLauncCountingService.IsLimitReached(this.m_objProtectedProductConfiguration.Version,
                    this.m_objProtectedProductConfiguration.PopupsSettingsV2.ShowRegistrationTypeValue.Value))
                {
                    // In the daily mode the counter rises only when the limit is reached, just
                    // before the prompt is shown.
                    clsAppAsyncLauncCountingService.Increase(this.m_objProtectedProductConfiguration.Version);
                    ShowOrderCodesWindowForClientNotification();
                }
            }
        }

        /// <summary>
        /// WaitInitialization
        /// </summary>
        private void WaitInitialization()
        {
            // Polls every 100 ms until Initialization sets the flag. If Initialization is never
            // called, the caller blocks forever. It does not wait for the background verification
            // thread.
            while (this.m_blnIsInitialized == false)
            {
                Thread.Sleep(100);
            }
        }
    }
}
