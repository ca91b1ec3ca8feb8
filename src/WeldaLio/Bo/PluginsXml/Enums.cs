/*
 * Enumerations for popup display, support and close settings, platforms, protection schemes, popup
 * kinds and module types. Members without explicit values are numbered 0, 1, 2 and so on in
 * declaration order, so reordering them changes their stored numbers.
 */
namespace WeldaLio.Bo.PluginsXml {
    public enum ShowRegistrationPopupType {
        DoNotShow = 0,
        ShowOnEachDayX = 1,
        ShowOnEachLaunchX = 2,
        ShowWhenTrialIsFinished = 3
    }
    public enum ShowActivationPopupType {
        DoNotShow = 0,
        ShowOnLaunch = 1
    }
    public enum PopupSupportType {
        Email = 0,
        WebPage = 1
    }
    public enum PopupCloseBehavior {
        CloseWindow = 0,
        CloseSoftware = 1
    }
}
namespace WeldaLio.Bo.PluginsXml {
    /// <summary>
    /// Numbering differs from WeldaLio.Bo.PlatformType, where WindowsUser is 9 rather than 1, so a
    /// numeric cast between the two maps to different members.
    /// </summary>
    public enum PlatformType {
        WindowsDesktop,
        WindowsUser,
        WindowsU3
    }
    public enum ProtectionScheme {
        Online,
        SemiOnline,
        Offline
    }
    public enum PopupType {
        TrialActivationDirectly,
        TrialRegistrationDirectly,
        TrialActivationByEmail,
        TrialRegistrationByEmail,
        RetailRegistrationDirectly,
        RetailRegistrationByEmail,
        LicenseRenewalDirectly,
        LicenseRenewalByEmail
    }
    public enum ModuleType {
        Native,
        VbNet,
        CppClr,
        CSharp
    }
}
