using System;

namespace WeldaLio.Bo {
    #region Protection scheme

    /// <summary>Protection scheme</summary>
    public enum ProtectionScheme {
        /// <summary><para>Online scheme</para></summary>
        Online = 0,

        /// <summary><para>Hybrid (temporary offline) scheme</para></summary>
        SemiOnline = 1,

        /// <summary><para>Offline scheme</para></summary>
        Offline = 2,
    }

    #endregion Protection scheme


    #region Request type

    /// <summary>Request type</summary>
    public enum RequestType {
        /// <summary><para>None request</para></summary>
        None = 0,

        /// <summary><para>Activation request</para></summary>
        Activation = 1,

        /// <summary><para>Registration request</para></summary>
        Registration = 2,

        /// <summary><para>Renewal request</para></summary>
        Renewal = 3,

        /// <summary><para>License validation request</para></summary>
        LicenseValidation = 4,

        /// <summary><para>Unbind single hardware request</para></summary>
        UnbindHardware = 5,

        /// <summary><para>Get remote services request</para></summary>
        GetRemoteServices = 6,

        /// <summary><para>Check updates request</para></summary>
        CheckUpdates = 7,

        /// <summary><para>Subscribe for news request</para></summary>
        SubscribeForNews = 8,

        /// <summary><para>Unbind many hardware request</para></summary>
        UnbindManyHardware = 9,

        /// <summary><para>All operations at once</para></summary>
        All = 10
    }

    #endregion Request type


    #region Message type

    /// <summary>Message type</summary>
    public enum MessageType {
        /// <summary><para>Activation request</para></summary>
        ActivationRequest = 0,

        /// <summary><para>Activation response</para></summary>
        ActivationResponse = 1,

        /// <summary><para>Registration request</para></summary>
        RegistrationRequest = 2,

        /// <summary><para>Registration response</para></summary>
        RegistrationResponse = 3,

        /// <summary><para>Renewal request</para></summary>
        RenewalRequest = 4,

        /// <summary><para>Renewal response</para></summary>
        RenewalResponse = 5,

        /// <summary><para>License validation request</para></summary>
        LicenseValidationRequest = 6,

        /// <summary><para>License validation response</para></summary>
        LicenseValidationResponse = 7,

        /// <summary><para>Unbind hardware request</para></summary>
        UnbindHardwareRequest = 8,

        /// <summary><para>Unbind hardware response</para></summary>
        UnbindHardwareResponse = 9,

        /// <summary><para>Get remote services request</para></summary>
        GetRemoteServicesRequest = 10,

        /// <summary><para>Get remote services response</para></summary>
        GetRemoteServicesResponse = 11,

        /// <summary><para>Check updates request</para></summary>
        CheckUpdatesRequest = 12,

        /// <summary><para>Check updates response</para></summary>
        CheckUpdatesResponse = 13,

        /// <summary><para>Subscribe for news request</para></summary>
        SubscribeForNewsRequest = 14,

        /// <summary><para>Subscribe for news response</para></summary>
        SubscribeForNewsResponse = 15
    }

    #endregion Message type


    #region Platform type

    /// <summary>Platform type - defines platform on which software should works</summary>
    [Serializable]
    public enum PlatformType {

        /// <summary>Windows Desktop operating system</summary>
        WindowsDesktop = 0,

        /// <summary>Windows U3 operating system</summary>
        WindowsU3 = 1,


        /// <summary>Linux Desktop operating system</summary>
        LinuxDesktop = 2,

        /// <summary>Linux U3 operating system</summary>
        LinuxU3 = 3,


        /// <summary>Mac Desktop operating system</summary>
        MacDesktop = 4,

        /// <summary>Mac U3 operating system</summary>
        MacU3 = 5,


        /// <summary>Windows Phone mobile system</summary>
        WindowsPhone = 6,

        /// <summary>Android mobile system</summary>
        Android = 7,

        /// <summary>iOS mobile system</summary>
        iOS = 8,


        /// <summary>Windows User network</summary>
        WindowsUser = 9,

        /// <summary>Linux User network</summary>
        LinuxUser = 10,

        /// <summary>Mac User network</summary>
        MacUser = 11
    }

    #endregion Platform type


    #region Project status

    /// <summary>Project status</summary>
    [Serializable]
    public enum ProjectStatus {

        /// <summary>Project normal status</summary>
        Active = 1,

        /// <summary>ITP services are unavailable for project temporary</summary>
        Paused = 2,

        /// <summary>
        /// Values start at 1, so default(ProjectStatus), which is 0, matches no member; a zeroed
        /// field reads as an unnamed status, not Active.
        /// </summary>
        Blocked = 3,

        /// <summary>
        /// The values are explicit, so reordering the declarations keeps each integer's meaning;
        /// renumbering would change it.
        /// </summary>
        Redemption = 4,

        /// <summary>Project is excluded. Information about it permanently removed from ITP system</summary>
        ToDestroy = 5
    }

    #endregion Project status
}
