using System;

namespace WeldaLio.Bo.Core
{
    /// <summary>
    /// Size of a popup window.
    /// </summary>
    [Serializable]
    public class WindowSize
    {
    }
}
