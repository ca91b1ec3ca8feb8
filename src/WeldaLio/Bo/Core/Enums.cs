namespace WeldaLio.Bo.Core {
    /// <summary>License expiration type</summary>
    public enum LicenseExpirationType {
        /// <summary>Never expires</summary>
        NotExpires = 0,

        /// <summary>Expires after days counted from registration moment</summary>
        ExpiresAfterDaysRegistration = 1,

        /// <summary>Expires after days counted from creation moment</summary>
        ExpiresAfterDaysCreation = 2,

        /// <summary>Expires on date</summary>
        ExpiresOnDate = 3,
    }


    #region Response codes

    /// <summary>Activation response code</summary>
    public enum ActivationResponseCode {
        /// <summary>ok</summary>
        Ok = 0,

        /// <summary>malformed request</summary>
        WrongRequest = 1,

        /// <summary>services are not available for paused projects</summary>
        ProjectIsPaused = 2,

        /// <summary>services are not available for blocked projects</summary>
        ProjectIsBlocked = 3,

        /// <summary>software haven't trial limitations</summary>
        NoTrialPeriod = 4,

        /// <summary>software's trial is expired</summary>
        TrialIsExpired = 5
    }
    /// <summary>
    /// Ok is 0, so default(RegistrationResponseCode) and an unset field read as Ok. The first four
    /// values match ActivationResponseCode, but same-named members elsewhere carry other numbers,
    /// e.g. LicenseIsBlocked is 5 here and 4 in RenewalResponseCode.
    /// </summary>
    public enum RegistrationResponseCode {
        /// <summary>ok</summary>
        Ok = 0,

        /// <summary>malformed request</summary>
        WrongRequest = 1,

        /// <summary>services are not available for paused projects</summary>
        ProjectIsPaused = 2,

        /// <summary>services are not available for blocked projects</summary>
        ProjectIsBlocked = 3,

        /// <summary>requested license is not available</summary>
        LicenseIsNotAvailable = 4,

        /// <summary>requested license is blocked</summary>
        LicenseIsBlocked = 5,

        /// <summary>requested license is expired</summary>
        LicenseIsExpired = 6,

        /// <summary>requested license's support is expired</summary>
        SupportIsExpired = 7,

        /// <summary>requested license is frozen</summary>
        LicenseIsFrozen = 8,

        /// <summary>number of machines associated with requested license is exceeded</summary>
        ComputersLimit = 9,

        /// <summary>invalid license code</summary>
        WrongLicenseCode = 10
    }
    /// <summary>
    /// Numbering differs from RegistrationResponseCode: ProjectIsBlocked is 11 here, not 3, and
    /// there is no ProjectIsPaused. Convert between response enums by name, never by casting the
    /// integer.
    /// </summary>
    public enum RenewalResponseCode {
        /// <summary>ok</summary>
        Ok = 0,

        /// <summary>malformed request</summary>
        WrongRequest = 1,

        /// <summary>requested license is not available</summary>
        LicenseIsNotAvailable = 2,

        /// <summary>requested renewal is not available</summary>
        RenewalIsNotAvailable = 3,

        /// <summary>requested license is blocked</summary>
        LicenseIsBlocked = 4,

        /// <summary>requested renewal is blocked</summary>
        RenewalIsBlocked = 5,

        /// <summary>requested license mode is different with registration mode</summary>
        LicenseModeIsDifferent = 6,

        /// <summary>requested license type is different with registration type</summary>
        LicenseTypeIsDifferent = 7,

        /// <summary>requested license never expires</summary>
        LicenseNeverExpires = 8,

        /// <summary>requested renewal's support never expires</summary>
        SupportNeverExpires = 9,

        /// <summary>requested renewal has been used</summary>
        RenewalWasUsed = 10,

        /// <summary>services are not available for blocked projects</summary>
        ProjectIsBlocked = 11,

        /// <summary>invalid renewal code</summary>
        WrongRenewalCode = 12,

        /// <summary>invalid license code</summary>
        WrongLicenseCode = 13
    }
    /// <summary>
    /// Has no paused member, so ProjectIsBlocked moves down to 2; values 3 to 6 each sit one below
    /// their namesakes in RegistrationResponseCode.
    /// </summary>
    public enum LicenseValidationResponseCode {
        /// <summary>ok</summary>
        Ok = 0,

        /// <summary>malformed request</summary>
        WrongRequest = 1,

        /// <summary>services are not available for blocked projects</summary>
        ProjectIsBlocked = 2,

        /// <summary>requested license is not available</summary>
        LicenseIsNotAvailable = 3,

        /// <summary>requested license is blocked</summary>
        LicenseIsBlocked = 4,

        /// <summary>requested license is expired</summary>
        LicenseIsExpired = 5,

        /// <summary>requested license's support is expired</summary>
        SupportIsExpired = 6
    }
    /// <summary>
    /// Unlike the other response enums, 1 means LicenseNotFound here, not WrongRequest.
    /// </summary>
    public enum UnbindHardwareResponseCode {
        /// <summary>ok</summary>
        Ok = 0,

        /// <summary>license is not found</summary>
        LicenseNotFound = 1,

        /// <summary>hardware is not found</summary>
        HardwareNotFound = 2
    }
    /// <summary>
    /// Ok is the only named value, so any other integer cast to this type is an unnamed member and
    /// Enum.IsDefined returns false for it.
    /// </summary>
    public enum RemoteServicesResponseCode {
        /// <summary>ok</summary>
        Ok = 0
    }
    /// <summary>
    /// Ok is 0, so a zeroed field reads as success rather than as a failure code.
    /// </summary>
    public enum CheckUpdatesResponseCode {
        /// <summary>ok</summary>
        Ok = 0,

        /// <summary>malformed request</summary>
        WrongRequest = 1,

        /// <summary>you can check for updates only once a 24 hours</summary>
        TooFrequently = 2,

        /// <summary>software subscription is not available for you</summary>
        NotAvailableInSubscription = 3
    }
    /// <summary>
    /// Values 0 and 1 match the other response enums; 2 and 3 have meanings found only here.
    /// </summary>
    public enum SubscribeForNewsResponseCode {
        /// <summary>ok</summary>
        Ok = 0,

        /// <summary>malformed request</summary>
        WrongRequest = 1,

        /// <summary>provided e-mail is wrong</summary>
        WrongEmail = 2,

        /// <summary>you are already subscribed</summary>
        AlreadySubscribed = 3
    }

    #endregion Response codes
}
