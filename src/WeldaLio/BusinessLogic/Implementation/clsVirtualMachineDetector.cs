/*
 * Joins the machine's maker and model into one text and checks it, ignoring case, for any of a
 * fixed list of hypervisor names. Initialize must run before IsDetected, because IsDetected
 * searches the text that Initialize stores and would throw on a null one.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Win32;

namespace WeldaLio.BusinessLogic.Implementation
{
    /// <summary>
    /// Tells whether the machine's maker and model name a known hypervisor.
    /// </summary>
    internal sealed class clsVirtualMachineDetector : IDisposable
    {
        private static readonly string[] Hypervisors = { "VMware", "VirtualBox", "innotek", "QEMU", "KVM", "Xen", "Virtual Machine", "Parallels", "Bochs", "Hyper-V" };

        private string _machine;

        public void Initialize()
        {
            _machine = Read("/sys/class/dmi/id/sys_vendor", "SystemManufacturer") + " " + Read("/sys/class/dmi/id/product_name", "SystemProductName");
        }

        public bool IsDetected()
        {
            // A name matches anywhere inside the text, so "QEMU Standard PC" counts as QEMU.
            return Hypervisors.Any(h => _machine.IndexOf(h, StringComparison.OrdinalIgnoreCase) >= 0);
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Linux reports the machine in /sys, Windows in the registry.
        /// </summary>
        private static string Read(string file, string biosValue)
        {
            if (File.Exists(file))
            {
                return File.ReadAllText(file).Trim();
            }

            // A missing value gives the empty string, so that half adds nothing to the match.
            return Convert.ToString(Registry.GetValue(@"HKEY_LOCAL_MACHINE\HARDWARE\DESCRIPTION\System\BIOS", biosValue, string.Empty));
        }
    }
}
