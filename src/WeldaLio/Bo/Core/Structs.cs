/*
 * Two fixed-layout structures mirror native memory blocks for a popup view and a license view, so
 * they can be marshalled to and from unmanaged memory. Pack = 1 removes padding, and Sequential
 * layout takes offsets from declaration order, so reordering fields changes the binary layout.
 */
using System.Runtime.InteropServices;

namespace WeldaLio.Bo.Core {
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct PopupViewStatusEx {
        [MarshalAs(UnmanagedType.U4)]
        public int PopupType;
        [MarshalAs(UnmanagedType.U4)]
        public int SupportType;
        /// <summary>
        /// ByValTStr stores the string inline as a fixed buffer of SizeConst characters that
        /// includes the terminating null, so longer strings are truncated to SizeConst - 1
        /// characters.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 35)]
        public string HardwareId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 520)]
        public string OrderCode;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 2048)]
        public string Url;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8192)]
        public string CloseButtonCommand;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 35)]
        public string OrderEmail;
    }

    /// <summary>
    /// Same shape as PopupViewStatusEx, but Status takes PopupType's place and there is no
    /// HardwareId, so offsets after the second field differ between the two.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct LicenseViewStatusEx {
        [MarshalAs(UnmanagedType.U4)]
        public int Status;
        [MarshalAs(UnmanagedType.U4)]
        public int SupportType;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 520)]
        public string OrderCode;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 2048)]
        public string Url;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8192)]
        public string CloseButtonCommand;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 35)]
        public string OrderEmail;
    }
}
