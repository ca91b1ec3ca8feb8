using System;
using System.Linq;

namespace WeldaLio.BusinessLogic.Implementation
{
    /// <summary>
    /// The last licence code used, per project.
    /// </summary>
    internal static class LicenseUtils
    {
        private static string NameOf(Guid projectId)
        {
            return "LicenseCode_" + projectId.ToString("N") + ".txt";
        }

        public static void SaveLicenseCode(Guid projectId, string licenseCode)
        {
            clsStateFileService.WriteText(NameOf(projectId), licenseCode);
        }

        public static bool GetLicense(Guid projectId, out string licenseCode)
        {
            licenseCode = clsStateFileService.ReadText(NameOf(projectId));
            return licenseCode != null;
        }
    }

    /// <summary>
    /// The 16-digit codes of the offline scheme; dashes and spaces between the digits are allowed.
    /// </summary>
    internal static class clsGenericNumber16ValidationService
    {
        public static bool IsValidCode(string code)
        {
            string digits = (code ?? string.Empty).Replace("-", string.Empty).Replace(" ", string.Empty);
            return digits.Length == 16 && digits.All(char.IsDigit);
        }

        public static bool IsValidLicRenewalCodeCode(string code)
        {
            return IsValidCode(code);
        }
    }

    /// <summary>
    /// Counts the launches of a version, for the prompt on every X-th launch.
    /// </summary>
    internal static class clsAppLaunchCountingService
    {
        private static string NameOf(string version)
        {
            return "Launches_" + version + ".txt";
        }

        private static int Count(string version)
        {
            int count;
            return int.TryParse(clsStateFileService.ReadText(NameOf(version)), out count) ? count : 0;
        }

        /// <summary>
        /// True on the X-th, 2X-th, ... launch.
        /// </summary>
        public static bool IsLimitReached(string version, int x)
        {
            return x > 0 && (Count(version) + 1) % x == 0;
        }

        public static void Increase(string version)
        {
            clsStateFileService.WriteText(NameOf(version), (Count(version) + 1).ToString());
        }
    }

    /// <summary>
    /// Remembers when a version last prompted, for the prompt every X days.
    /// </summary>
    internal static class clsAppAsyncLauncCountingService
    {
        private static string NameOf(string version)
        {
            return "LastPrompt_" + version + ".txt";
        }

        /// <summary>
        /// True when no prompt was shown yet, or the last one is X days old.
        /// </summary>
        public static bool IsLimitReached(string version, int days)
        {
            long ticks;
            return !long.TryParse(clsStateFileService.ReadText(NameOf(version)), out ticks)
                || new DateTime(ticks, DateTimeKind.Utc).AddDays(days) <= DateTime.UtcNow;
        }

        public static void Increase(string version)
        {
            clsStateFileService.WriteText(NameOf(version), DateTime.UtcNow.Ticks.ToString());
        }
    }
}
