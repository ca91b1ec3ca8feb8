using ItProtector.Constants;
using PluginsXml = ItProtector.Bo.PluginsXml;
using PlatformType = ItProtector.Constants.PlatformType;
using ProtectionScheme = ItProtector.Constants.ProtectionScheme;

/// <summary>
/// Maps between the application's enums and the plugin-file enums by member name. Any value without
/// a case falls back to a fixed default instead of throwing, so a newly added member silently maps
/// to that default until a case is added here.
/// </summary>
public sealed class PluginEnumMapper
{
    public static PluginsXml.PlatformType ToPluginPlatformType(PlatformType platformType)
    {
        switch (platformType)
        {
            case PlatformType.WindowsDesktop:
                return PluginsXml.PlatformType.WindowsDesktop;
            case PlatformType.WindowsUser:
                return PluginsXml.PlatformType.WindowsUser;
            case PlatformType.WindowsU3:
                return PluginsXml.PlatformType.WindowsU3;
            // An unrecognized platform is written as WindowsDesktop.
            default:
                return PluginsXml.PlatformType.WindowsDesktop;
        }
    }

    public static PluginsXml.ProtectionScheme ToPluginProtectionScheme(ItProtector.Constants.ProtectionScheme protectionScheme)
    {
        switch (protectionScheme)
        {
            case ProtectionScheme.Online:
                return PluginsXml.ProtectionScheme.Online;
            case ProtectionScheme.SemiOnline:
                return PluginsXml.ProtectionScheme.SemiOnline;
            case ProtectionScheme.Offline:
                return PluginsXml.ProtectionScheme.Offline;
            // Unlike the other mappers, the fallback here is SemiOnline rather than the first
            // listed member.
            default:
                return PluginsXml.ProtectionScheme.SemiOnline;
        }
    }

    /// <summary>
    /// Despite the name, this overload converts towards the plugin-file enum and the overload below
    /// goes back. Both directions must list the same members so that a round trip keeps the value.
    /// </summary>
    public static PluginsXml.PopupType ToConstantsPopupType(ItProtector.Constants.PopupType popupType)
    {
        switch (popupType)
        {
            case ItProtector.Constants.PopupType.TrialActivationDirectly:
                return PluginsXml.PopupType.TrialActivationDirectly;
            case ItProtector.Constants.PopupType.TrialRegistrationDirectly:
                return PluginsXml.PopupType.TrialRegistrationDirectly;
            case ItProtector.Constants.PopupType.TrialActivationByEmail:
                return PluginsXml.PopupType.TrialActivationByEmail;
            case ItProtector.Constants.PopupType.TrialRegistrationByEmail:
                return PluginsXml.PopupType.TrialRegistrationByEmail;
            case ItProtector.Constants.PopupType.RetailRegistrationDirectly:
                return PluginsXml.PopupType.RetailRegistrationDirectly;
            case ItProtector.Constants.PopupType.RetailRegistrationByEmail:
                return PluginsXml.PopupType.RetailRegistrationByEmail;
            case ItProtector.Constants.PopupType.LicenseRenewalDirectly:
                return PluginsXml.PopupType.LicenseRenewalDirectly;
            case ItProtector.Constants.PopupType.LicenseRenewalByEmail:
                return PluginsXml.PopupType.LicenseRenewalByEmail;
            // Unmapped popup types become TrialActivationDirectly, the same fallback as the
            // reverse overload.
            default:
                return PluginsXml.PopupType.TrialActivationDirectly;
        }
    }

    public static ItProtector.Constants.PopupType ToConstantsPopupType(PluginsXml.PopupType popupType)
    {
        switch (popupType)
        {
            case PluginsXml.PopupType.TrialActivationDirectly:
                return ItProtector.Constants.PopupType.TrialActivationDirectly;
            case PluginsXml.PopupType.TrialRegistrationDirectly:
                return ItProtector.Constants.PopupType.TrialRegistrationDirectly;
            case PluginsXml.PopupType.TrialActivationByEmail:
                return ItProtector.Constants.PopupType.TrialActivationByEmail;
            case PluginsXml.PopupType.TrialRegistrationByEmail:
                return ItProtector.Constants.PopupType.TrialRegistrationByEmail;
            case PluginsXml.PopupType.RetailRegistrationDirectly:
                return ItProtector.Constants.PopupType.RetailRegistrationDirectly;
            case PluginsXml.PopupType.RetailRegistrationByEmail:
                return ItProtector.Constants.PopupType.RetailRegistrationByEmail;
            case PluginsXml.PopupType.LicenseRenewalDirectly:
                return ItProtector.Constants.PopupType.LicenseRenewalDirectly;
            case PluginsXml.PopupType.LicenseRenewalByEmail:
                return ItProtector.Constants.PopupType.LicenseRenewalByEmail;
            default:
                return ItProtector.Constants.PopupType.TrialActivationDirectly;
        }
    }

    /// <summary>
    /// Named like the popup pair: this overload produces the plugin-file module type.
    /// </summary>
    public static PluginsXml.ModuleType ToConstantsModuleType(ItProtector.Constants.ModuleType moduleType)
    {
        switch (moduleType)
        {
            case ItProtector.Constants.ModuleType.Native:
                return PluginsXml.ModuleType.Native;
            case ItProtector.Constants.ModuleType.VbNet:
                return PluginsXml.ModuleType.VbNet;
            case ItProtector.Constants.ModuleType.CppClr:
                return PluginsXml.ModuleType.CppClr;
            case ItProtector.Constants.ModuleType.CSharp:
                return PluginsXml.ModuleType.CSharp;
            // Unmapped module types become Native, and the reverse overload uses the same
            // fallback.
            default:
                return PluginsXml.ModuleType.Native;
        }
    }

    public static ItProtector.Constants.ModuleType ToConstantsModuleType(PluginsXml.ModuleType moduleType)
    {
        switch (moduleType)
        {
            case PluginsXml.ModuleType.Native:
                return ItProtector.Constants.ModuleType.Native;
            case PluginsXml.ModuleType.VbNet:
                return ItProtector.Constants.ModuleType.VbNet;
            case PluginsXml.ModuleType.CppClr:
                return ItProtector.Constants.ModuleType.CppClr;
            case PluginsXml.ModuleType.CSharp:
                return ItProtector.Constants.ModuleType.CSharp;
            default:
                return ItProtector.Constants.ModuleType.Native;
        }
    }
}
