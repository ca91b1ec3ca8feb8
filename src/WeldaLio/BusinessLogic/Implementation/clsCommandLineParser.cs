/*
 * Copies the process's command-line arguments without the program path and matches them against
 * the licensing commands by name and argument count. clsNativeMethods wraps the kernel32
 * AttachConsole call and turns a missing library or entry point into a false result.
 */
using System;
using System.Runtime.InteropServices;

namespace WeldaLio.BusinessLogic.Implementation
{
    /// <summary>
    /// The licensing arguments of the protected program: -activate, -register LICENSE,
    /// -renew RENEWAL LICENSE and -watermark.
    /// </summary>
    internal sealed class clsCommandLineParser
    {
        private readonly string[] _arguments;

        public clsCommandLineParser()
        {
            string[] all = Environment.GetCommandLineArgs();
            // GetCommandLineArgs puts the program path at index 0, so the array keeps only the
            // arguments that follow it.
            _arguments = new string[all.Length - 1];
            Array.Copy(all, 1, _arguments, 0, _arguments.Length);
        }

        public bool HasArguments()
        {
            return _arguments.Length > 0;
        }

        public bool IsTrialActivation()
        {
            return Is("-activate", 0);
        }

        public bool IsRegistration(out string licenseCode)
        {
            licenseCode = Is("-register", 1) ? _arguments[1] : null;
            return licenseCode != null;
        }

        public bool IsRenewal(out string renewalCode, out string licenseCode)
        {
            // The renewal code comes before the licence code: -renew R L gives renewalCode R and
            // licenseCode L.
            bool renewal = Is("-renew", 2);
            renewalCode = renewal ? _arguments[1] : null;
            licenseCode = renewal ? _arguments[2] : null;
            return renewal;
        }

        public bool IsWatermarkRequested()
        {
            return Is("-watermark", 0);
        }

        private bool Is(string command, int values)
        {
            // A command matches only in first place, ignoring case, and with exactly the given
            // number of values after it. For example, -register ABC matches with one value, but
            // -register ABC extra does not.
            return _arguments.Length == values + 1 && string.Equals(_arguments[0], command, StringComparison.OrdinalIgnoreCase);
        }
    }

    internal static class clsNativeMethods
    {
        /// <summary>
        /// SetLastError lets a caller read the Win32 error through Marshal.GetLastWin32Error after
        /// a false return.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "AttachConsole", SetLastError = true)]
        private static extern bool Attach(int processId);

        /// <summary>
        /// Attaches to the console of a process; false where kernel32 is absent, as there is no
        /// console to attach.
        /// </summary>
        public static bool AttachConsole(int processId)
        {
            try
            {
                return Attach(processId);
            }
            catch (DllNotFoundException)
            {
                return false;
            }
            catch (EntryPointNotFoundException)
            {
                return false;
            }
        }
    }
}
