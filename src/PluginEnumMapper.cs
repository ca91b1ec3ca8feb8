/*
 * Converts four kinds of enum value between the application's types and the plugin file's types,
 * each through a switch whose case returns the target member of the same name. Popup and module
 * types have a method for each direction, while platform type and protection scheme only convert
 * towards the plugin file. The methods are static and share no state, so they can be called in any
 * order. A value that has a case survives a round trip: for example, ModuleType.CSharp goes to
 * PluginsXml.ModuleType.CSharp and back to CSharp, while any other value returns as the default
 * member.
 */
using WeldaLio.Constants;
using PluginsXml = WeldaLio.Bo.PluginsXml;
using PlatformType = WeldaLio.Bo.PlatformType;
using ProtectionScheme = WeldaLio.Bo.ProtectionScheme;

/// <summary>
/// Maps between the application's enums and the plugin-file enums by member name. Any value without
/// a case falls back to a fixed default instead of throwing, so a newly added member silently maps
/// to that default until a case is added here.
/// </summary>
public sealed class PluginEnumMapper
{
    /// <summary>
    /// Three platform members have cases, and this class offers no conversion from the plugin
    /// file's platform type back to the application's.
    /// </summary>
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

    /// <summary>
    /// Online, SemiOnline and Offline map to their namesakes, and this conversion also runs only
    /// towards the plugin file.
    /// </summary>
    public static PluginsXml.ProtectionScheme ToPluginProtectionScheme(ProtectionScheme protectionScheme)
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
    /// Converts towards the plugin-file enum, and ToConstantsPopupType goes back. Both directions
    /// must list the same members so that a round trip keeps the value.
    /// </summary>
    public static PluginsXml.PopupType ToPluginPopupType(WeldaLio.Constants.PopupType popupType)
    {
        switch (popupType)
        {
            case WeldaLio.Constants.PopupType.TrialActivationDirectly:
                return PluginsXml.PopupType.TrialActivationDirectly;
            case WeldaLio.Constants.PopupType.TrialRegistrationDirectly:
                return PluginsXml.PopupType.TrialRegistrationDirectly;
            case WeldaLio.Constants.PopupType.TrialActivationByEmail:
                return PluginsXml.PopupType.TrialActivationByEmail;
            case WeldaLio.Constants.PopupType.TrialRegistrationByEmail:
                return PluginsXml.PopupType.TrialRegistrationByEmail;
            case WeldaLio.Constants.PopupType.RetailRegistrationDirectly:
                return PluginsXml.PopupType.RetailRegistrationDirectly;
            case WeldaLio.Constants.PopupType.RetailRegistrationByEmail:
                return PluginsXml.PopupType.RetailRegistrationByEmail;
            case WeldaLio.Constants.PopupType.LicenseRenewalDirectly:
                return PluginsXml.PopupType.LicenseRenewalDirectly;
            case WeldaLio.Constants.PopupType.LicenseRenewalByEmail:
                return PluginsXml.PopupType.LicenseRenewalByEmail;
            // Unmapped popup types become TrialActivationDirectly, the same fallback as
            // ToConstantsPopupType.
            default:
                return PluginsXml.PopupType.TrialActivationDirectly;
        }
    }

    /// <summary>
    /// The eight cases mirror ToPluginPopupType case for case, so RetailRegistrationByEmail written
    /// out and read back is still RetailRegistrationByEmail.
    /// </summary>
    public static WeldaLio.Constants.PopupType ToConstantsPopupType(PluginsXml.PopupType popupType)
    {
        switch (popupType)
        {
            case PluginsXml.PopupType.TrialActivationDirectly:
                return WeldaLio.Constants.PopupType.TrialActivationDirectly;
            case PluginsXml.PopupType.TrialRegistrationDirectly:
                return WeldaLio.Constants.PopupType.TrialRegistrationDirectly;
            case PluginsXml.PopupType.TrialActivationByEmail:
                return WeldaLio.Constants.PopupType.TrialActivationByEmail;
            case PluginsXml.PopupType.TrialRegistrationByEmail:
                return WeldaLio.Constants.PopupType.TrialRegistrationByEmail;
            case PluginsXml.PopupType.RetailRegistrationDirectly:
                return WeldaLio.Constants.PopupType.RetailRegistrationDirectly;
            case PluginsXml.PopupType.RetailRegistrationByEmail:
                return WeldaLio.Constants.PopupType.RetailRegistrationByEmail;
            case PluginsXml.PopupType.LicenseRenewalDirectly:
                return WeldaLio.Constants.PopupType.LicenseRenewalDirectly;
            case PluginsXml.PopupType.LicenseRenewalByEmail:
                return WeldaLio.Constants.PopupType.LicenseRenewalByEmail;
            // A plugin-file popup value with no case, such as a number cast to the enum outside
            // its members, reads as TrialActivationDirectly, and converting it back stores
            // TrialActivationDirectly, so the original value is lost.
            default:
                return WeldaLio.Constants.PopupType.TrialActivationDirectly;
        }
    }

    /// <summary>
    /// Must keep the same four cases as ToConstantsModuleType, since a member listed on only one
    /// side comes back as Native after a round trip.
    /// </summary>
    public static PluginsXml.ModuleType ToPluginModuleType(WeldaLio.Constants.ModuleType moduleType)
    {
        switch (moduleType)
        {
            case WeldaLio.Constants.ModuleType.Native:
                return PluginsXml.ModuleType.Native;
            case WeldaLio.Constants.ModuleType.VbNet:
                return PluginsXml.ModuleType.VbNet;
            case WeldaLio.Constants.ModuleType.CppClr:
                return PluginsXml.ModuleType.CppClr;
            case WeldaLio.Constants.ModuleType.CSharp:
                return PluginsXml.ModuleType.CSharp;
            // Unmapped module types become Native, and ToConstantsModuleType uses the same
            // fallback.
            default:
                return PluginsXml.ModuleType.Native;
        }
    }

    public static WeldaLio.Constants.ModuleType ToConstantsModuleType(PluginsXml.ModuleType moduleType)
    {
        switch (moduleType)
        {
            case PluginsXml.ModuleType.Native:
                return WeldaLio.Constants.ModuleType.Native;
            case PluginsXml.ModuleType.VbNet:
                return WeldaLio.Constants.ModuleType.VbNet;
            case PluginsXml.ModuleType.CppClr:
                return WeldaLio.Constants.ModuleType.CppClr;
            case PluginsXml.ModuleType.CSharp:
                return WeldaLio.Constants.ModuleType.CSharp;
            // For example, a plugin-file module value without a case is read as Native, and
            // ToPluginModuleType then writes Native, so such a value comes back as Native rather
            // than as itself.
            default:
                return WeldaLio.Constants.ModuleType.Native;
        }
    }
}
