using System;
using WeldaLio.Bo.Core;

namespace WeldaLio.Bo.PluginsXml
{
    /// <summary>
    /// Settings of a protected program, read from the settings file beside it.
    /// </summary>
    public class ProjectOptionsManualProtection
    {
        public Guid ProjectId { get; set; }

        public string ProjectName { get; set; }

        public string ProductName { get; set; }

        public string Version { get; set; }

        public PublicProductVersionShort PublicProductVersion { get; set; }

        public DateTime Date { get; set; }

        public WeldaLio.Bo.PlatformType PlatformType { get; set; }

        public WeldaLio.Bo.ProtectionScheme ProtectionScheme { get; set; }

        public string AesEncryptionKey { get; set; }

        public string Watermark { get; set; }

        /// <summary>
        /// MD5 of the protected program's file, as Md5Service gives it.
        /// </summary>
        public string Checksum { get; set; }

        /// <summary>
        /// The licence servers.
        /// </summary>
        public RemoteServices RemoteServices { get; set; }

        public PopupsSettingsV2 PopupsSettingsV2 { get; set; }

        public TrialPeriod TrialPeriod { get; set; }

        public ProtectionBlockings ProtectionBlockings { get; set; }
    }

    public class PopupsSettingsV2
    {
        public ShowActivationPopupType ShowActivationType { get; set; }

        public ShowRegistrationPopupType ShowRegistrationType { get; set; }

        /// <summary>
        /// The X of ShowOnEachLaunchX and ShowOnEachDayX.
        /// </summary>
        public int? ShowRegistrationTypeValue { get; set; }

        public PopupCloseBehavior HowToClose { get; set; }

        public bool UseTopMostFlag { get; set; }

        public Purchases Purchases { get; set; }
    }

    /// <summary>
    /// Purchase pages of the online and the offline schemes.
    /// </summary>
    public class Purchases
    {
        public string Licenses { get; set; }

        public string Renewals { get; set; }

        public string OfflineLicenses { get; set; }

        public string OfflineRenewals { get; set; }
    }

    public class TrialPeriod
    {
        public bool Enabled { get; set; }

        public long TrialMinutes { get; set; }
    }

    /// <summary>
    /// What ends the protected program.
    /// </summary>
    public class ProtectionBlockings
    {
        public bool ChecksumChanged { get; set; }

        public bool InsideVirtualMachineDetected { get; set; }
    }
}
