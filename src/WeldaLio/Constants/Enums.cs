namespace WeldaLio.Constants {
   public enum ClientActivationResponseCode {
      /// <summary>ok</summary>
      Ok = 0,

      /// <summary>bad server response</summary>
      WrongRequest = 1,

      /// <summary>activation is paused, try later</summary>
      ProjectIsPaused = 2,

      /// <summary>software is blocked, it can not be activated</summary>
      ProjectIsBlocked = 3,

      /// <summary>trial period is not available</summary>
      NoTrialPeriod = 4,

      /// <summary>trial period has been expired</summary>
      TrialIsExpired = 5,

      /// <summary>activation is not required</summary>
      NotRequired = 6,

      /// <summary>software is already activated</summary>
      AlreadyActivated = 7,

      /// <summary>can't activate</summary>
      CannotActivate = 8,
   }
   public enum ClientActivationRequestResponseCode {
      /// <summary>ok</summary>
      Ok = 0,

      /// <summary>activation isn't required</summary>
      NotRequired = 1,

      /// <summary>software is already activated</summary>
      AlreadyActivated = 2,

      /// <summary>can't create certificate properly</summary>
      CannotCreateCertificate = 3,
   }
   public enum ClientRegistrationResponseCode {
      /// <summary>ok</summary>
      Ok = 0,

      /// <summary>bad server response</summary>
      WrongRequest = 1,

      /// <summary>registration is paused, try later</summary>
      ProjectIsPaused = 2,

      /// <summary>software is blocked, it can not be registered</summary>
      ProjectIsBlocked = 3,

      /// <summary>license is not exists or lost</summary>
      LicenseIsNotAvailable = 4,

      /// <summary>license was blocked</summary>
      LicenseIsBlocked = 5,

      /// <summary>license was expired</summary>
      LicenseIsExpired = 6,

      /// <summary>license support period was expired</summary>
      SupportIsExpired = 7,

      /// <summary>license was frozen for renewal</summary>
      LicenseIsFrozen = 8,

      /// <summary>can't register new hardware for license because computers limit was exceeded</summary>
      ComputersLimit = 9,

      /// <summary>provided licensee code isn't relevant with this software and license</summary>
      WrongLicenseCode = 10,

      /// <summary>can't register</summary>
      CannotRegister = 11
   }
   public enum ClientRegistrationRequestResponseCode {
      /// <summary>ok</summary>
      Ok = 0,

      /// <summary>software is already registered</summary>
      AlreadyRegistered = 1,

      /// <summary>license code is wrong</summary>
      WrongLicenseCode = 2,

      /// <summary>can't create certificate properly</summary>
      CannotCreateCertificate = 3,
   }
   public enum ClientRenewalResponseCode {
      /// <summary>ok</summary>
      Ok = 0,

      /// <summary>bad server response</summary>
      WrongRequest = 1,

      /// <summary>license is not available</summary>
      LicenseIsNotAvailable = 2,

      /// <summary>renewal is not available</summary>
      RenewalIsNotAvailable = 3,

      /// <summary>license was blocked</summary>
      LicenseIsBlocked = 4,

      /// <summary>renewal was blocked</summary>
      RenewalIsBlocked = 5,

      /// <summary>license version/edition is differs</summary>
      LicenseModeIsDifferent = 6,

      /// <summary>license type is differs</summary>
      LicenseTypeIsDifferent = 7,

      /// <summary>license never expires</summary>
      LicenseNeverExpires = 8,

      /// <summary>support never expires</summary>
      SupportNeverExpires = 9,

      /// <summary>renewal is already used</summary>
      RenewalWasUsed = 10,

      /// <summary>software is blocked</summary>
      ProjectIsBlocked = 11,

      /// <summary>wrong renewal code</summary>
      WrongRenewalCode = 12,

      /// <summary>wrong license code</summary>
      WrongLicenseCode = 13,

      /// <summary>can't renew license</summary>
      CannotRenew = 14
   }
   public enum ClientRenewalRequestResponseCode {
      /// <summary>ok</summary>
      Ok = 0,

      /// <summary>license code can't be found</summary>
      LicenseIsNotAvailable = 1,

      /// <summary>license code is wrong</summary>
      WrongLicenseCode = 2,

      /// <summary>renewal code is wrong</summary>
      WrongRenewalCode = 3,

      /// <summary>can't create certificate properly</summary>
      CannotCreateCertificate = 4,
   }
   public enum ClientLicenseValidationResponseCode {
      /// <summary>ok</summary>
      Ok = 0,

      /// <summary>bad server response</summary>
      WrongRequest = 1,

      /// <summary>software is blocked</summary>
      ProjectIsBlocked = 2,

      /// <summary>license is not exists or lost</summary>
      LicenseIsNotAvailable = 3,

      /// <summary>license was blocked</summary>
      LicenseIsBlocked = 4,

      /// <summary>license was expired</summary>
      LicenseIsExpired = 5,

      /// <summary>license support period was expired</summary>
      SupportIsExpired = 6,

      /// <summary>license can't be validated</summary>
      CannotValidate = 7,

      /// <summary>license already validated</summary>
      AlreadyValidated = 8,

      /// <summary>validation is disabled according to project settings</summary>
      FeatureIsDisabled = 9
   }
   public enum PopupType {
      /// <summary>trial activation - directly</summary>
      TrialActivationDirectly = 0,

      /// <summary>trial registration - directly</summary>
      TrialRegistrationDirectly = 1,

      /// <summary>trial activation - by e-mail</summary>
      TrialActivationByEmail = 2,

      /// <summary>trial registration - by e-mail</summary>
      TrialRegistrationByEmail = 3,

      /// <summary>retail registration - directly</summary>
      RetailRegistrationDirectly = 4,

      /// <summary>retail registration - by e-mail</summary>
      RetailRegistrationByEmail = 5,

      /// <summary>retail renewal - directly</summary>
      LicenseRenewalDirectly = 6,

      /// <summary>retail renewal - by e-mail</summary>
      LicenseRenewalByEmail = 7,

      /// <summary>call for all events</summary>
      All = 8
   }
   public enum ClientCheckUpdatesResponseCode {
      /// <summary>ok</summary>
      Ok = 0,

      /// <summary>bad server response</summary>
      WrongRequest = 1,

      /// <summary>too frequently</summary>
      TooFrequently = 2,

      /// <summary>updates are not provided according to license subscription</summary>
      NotAvailableInSubscription = 3,

      /// <summary>ok, but obtained from cache</summary>
      OkButCache = 4,

      /// <summary>can't check for updates</summary>
      CannotCheck = 5
   }
   public enum ClientDeactivateSoftwareResponseCode {
      /// <summary>ok</summary>
      Ok = 0,

      /// <summary>software was not activated</summary>
      NotActivated = 1,

      /// <summary>can't deactivate software</summary>
      CannotDeactivate = 2
   }
   public enum Dimension {
      Minutes = 0,
      Hours = 1,
      Days = 2,
      Weeks = 3,
      Months = 4
   }
   public enum ClientSubscribeForNewsResponseCode {
      /// <summary>ok</summary>
      Ok = 0,

      /// <summary>bad server response</summary>
      WrongRequest = 1,

      /// <summary>e-mail address is wrong</summary>
      WrongEmail = 2,

      /// <summary>already subscribed</summary>
      AlreadySubscribed = 3,

      /// <summary>can't subscribe</summary>
      CannotSubscribe = 4
   }
   public enum ClientDeregisterSoftwareResponseCode {
      /// <summary>ok</summary>
      Ok = 0,

      /// <summary>bad server response</summary>
      WrongRequest = 1,

      /// <summary>license is not found on server</summary>
      LicenseNotFound = 2,

      /// <summary>hardware for registered license is not registered on server</summary>
      HardwareNotFound = 3,

      /// <summary>can't deregister software</summary>
      CannotDeregister = 4
   }
}
namespace WeldaLio.Constants {
   public enum Language {
      English,
      Russian
   }
   public enum ModuleType {
      Native,
      VbNet,
      CppClr,
      CSharp
   }
}
