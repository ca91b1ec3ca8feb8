/*
 * Marked [Serializable] so popup window settings, currently just the client area size, can be
 * persisted.
 */
using System;

namespace WeldaLio.Bo.Core
{
    [Serializable]
    public class PopupWindowSettings
    {
        public WindowSize ClientSize { get; set; }
    }
}
