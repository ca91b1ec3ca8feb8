/*
 * Exposes the licensing queries and actions of one adapter as plain methods, each forwarding to a
 * single adapter call. Loading comes first: EnsureIsLoaded initializes the adapter and its local
 * state, then blocks until the adapter reports completion. InitializeAsync does the same on a
 * background thread, so the caller can poll IsInitializationCompleted instead. The offline
 * certificate methods come in pairs: one passes a file path with the codes, the other passes a
 * file path to a second-step adapter call.
 */
using System;
using System.Threading;
using WeldaLio.BusinessLogic.Implementation;
using WeldaLio.Constants;

namespace WeldaLio
{
    /// <summary>
    /// Carries out ItpClient's calls over one product adapter.
    /// </summary>
    internal sealed class ProtectionHost
    {
        /// <summary>
        /// Every method uses this one adapter, so the queries read the state that EnsureIsLoaded
        /// loaded into it.
        /// </summary>
        private readonly clsProductAdapter2 _adapter = new clsProductAdapter2();

        /// <summary>
        /// Loads the settings and the local state, then waits for the licence verification.
        /// </summary>
        public void EnsureIsLoaded()
        {
            _adapter.Initialization();
            _adapter.LoadLocalState();
            // The flag is checked every 50 milliseconds with no timeout, so this returns only
            // after the adapter sets InitializationHasCompleted, and the calling thread is held
            // until then.
            while (!_adapter.InitializationHasCompleted)
            {
                Thread.Sleep(50);
            }
        }

        public void InitializeAsync()
        {
            // IsBackground lets the process exit while the wait is still running; an exception
            // raised in EnsureIsLoaded happens on that thread and is not seen by the caller of
            // this method.
            new Thread(EnsureIsLoaded) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Reads the flag without waiting, for callers that started loading with InitializeAsync.
        /// </summary>
        public bool IsInitializationCompleted() => _adapter.InitializationHasCompleted;

        public bool IsLicenseExpired() => _adapter.RegistrationLicenseExpired();

        public bool IsSupportExpired() => _adapter.SupportPeriodExpired();

        public bool IsSoftwareActivated() => _adapter.TrialActivationStateExist();

        public bool IsSoftwareRegistered() => _adapter.IsLicenseValid();

        public int GetTrialUnitsCount(Dimension dimension) => _adapter.GetTrialValuePeriod(dimension);

        public int GetTrialUnitsLeftCount(Dimension dimension) => _adapter.GetRemainingTrialValuePeriod(dimension);

        public int GetTrialDaysCount() => _adapter.GetTrialDaysLeft();

        public int GetTrialDaysLeftCount() => _adapter.GetTrialDaysRemaining();

        public int GetTrialLaunchesCount() => _adapter.GetAllowedLaunchesInTrialMax();

        public int GetTrialLaunchesLeftCount() => _adapter.GetAllowedLaunchesInTrialLeft();

        public bool IsTrialElapsed() => _adapter.IsTrialPeriodExpired();

        public string GetRenewalPurchaseLink() => _adapter.GetRenewalPagePurchaseUrl();

        public string GetBuyNowLink() => _adapter.GetLicensesPurchaseUrl();

        /// <summary>
        /// Returns the adapter's GetLatestUserDataStructVersion result as the licence type number.
        /// </summary>
        public int GetLicenseType() => _adapter.GetLatestUserDataStructVersion();

        public string GetLastUsedLicenseCode() => _adapter.GetLicenseHash();

        public int GetLicenseExpirationDaysCount() => _adapter.GetRegistrationValidityPeriodInDays();

        public int GetLicenseExpirationDaysLeftCount() => _adapter.GetDaysLeftBeforeLicenseExpiresOnDate();

        public int GetSupportExpirationDaysCount() => _adapter.GetSupportValidityPeriodInDays();

        public int GetSupportExpirationDaysLeftCount() => _adapter.GetSupportDaysLeftBeforeLicenseExpiresOnDate();

        public string GetCurrentProductVersion() => _adapter.GetPublicProductVersion();

        public string GetCustomerName() => _adapter.GetCustomerName();

        public string GetCustomerEMail() => _adapter.GetCustomerEmail();

        public string GetLicenseCode() => _adapter.GetKeyCode();

        /// <summary>
        /// The action methods return the adapter's response code enums unchanged, so callers
        /// compare against those values.
        /// </summary>
        public ClientActivationResponseCode ActivateSoftware() => _adapter.ActivateTrialLicense();

        public ClientRegistrationResponseCode RegisterSoftware(string licenseCode) => _adapter.RegisterLicense(licenseCode);

        public ClientRenewalResponseCode RenewLicenseCode(string renewalCode, string licenseCode) => _adapter.RenewLicense(renewalCode, licenseCode);

        public ClientSubscribeForNewsResponseCode SubscribeForNews(string emailAddress) => _adapter.ClientSubscribeForNews(emailAddress);

        /// <summary>
        /// The date getters return the adapter's DateTime values without conversion.
        /// </summary>
        public DateTime GetCurrentActivationDate() => _adapter.GetTrialActivationDate();

        public DateTime GetCurrentRegistrationDate() => _adapter.getRegistrationDate();

        public DateTime GetFirstRegistrationDate() => _adapter.getLicenseFirstRegistrationDate();

        public DateTime GetOrderDate() => _adapter.GetOrderDate();

        public DateTime GetLicenseExpirationDate() => _adapter.GetLicenseExpiresOnDate();

        public DateTime GetSupportExpirationDate() => _adapter.GetSupportExpiresOnDate();

        public string GetProductName() => _adapter.GetProductName();

        public DateTime GetProtectionDate() => _adapter.GetExpiresOnDate();

        public string GetSupportExpirationProductVersion() => _adapter.GetExpiresByProductVersion();

        /// <summary>
        /// Reports the version of the assembly that contains ProtectionHost, not of the protected
        /// program.
        /// </summary>
        public string GetMelreRixVersion() => typeof(ProtectionHost).Assembly.GetName().Version.ToString();

        public ClientDeactivateSoftwareResponseCode DeactivateSoftware() => _adapter.ClientDeactivateSoftware();

        public ClientDeregisterSoftwareResponseCode DeregisterSoftware() => _adapter.ClientDeregisterSoftware();

        public void ShowActivationWindow() => _adapter.Certification();

        public void ShowRegistrationWindow() => _adapter.ShowOrderCodesWindowForClientNotification();

        public void ShowRenewalWindow() => _adapter.ShowLicenseRenewalWindow();

        /// <summary>
        /// Each Create method passes the target file path with its codes; its Use counterpart
        /// passes only a file path to the adapter's second-step overload.
        /// </summary>
        public ClientActivationRequestResponseCode CreateActivationRequestCertificate(string filePathName) => _adapter.ActivateTrialLicense(filePathName);

        public ClientActivationResponseCode UseActivationResponseCertificate(string filePathName) => _adapter.ActivateTrialLicense2(filePathName);

        public ClientRegistrationRequestResponseCode CreateRegistrationRequestCertificate(string filePathName, string licenseCode) => _adapter.RegisterLicense(filePathName, licenseCode);

        public ClientRegistrationResponseCode UseRegistrationResponseCertificate(string filePathName) => _adapter.RegisterLicenseStep2(filePathName);

        public ClientRenewalRequestResponseCode CreateRenewalRequestCertificate(string filePathName, string renewalCode, string licenseCode) => _adapter.RenewLicense(filePathName, renewalCode, licenseCode);

        public ClientRenewalResponseCode UseRenewalResponseCertificate(string filePathName) => _adapter.RenewLicenseStep2(filePathName);

        /// <summary>
        /// Both out strings come straight from the adapter's ClientCheckUpdates call.
        /// </summary>
        public ClientCheckUpdatesResponseCode CheckForUpdates(out string productUpdatesXml, out string responseMessage) => _adapter.ClientCheckUpdates(out productUpdatesXml, out responseMessage);

        public bool DoBlockWhenChecksumChanged() => _adapter.SoftwareChecksumWasChanged();
    }
}
