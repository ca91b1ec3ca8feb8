using System.Drawing;

namespace WeldaLio
{
    /// <summary>
    /// The client's art. The pictures are missing: each is a blank placeholder.
    /// </summary>
    internal static class Resources
    {
        public static Icon GetIcon()
        {
            return Icon.FromHandle(new Bitmap(16, 16).GetHicon());
        }

        public static Image GetRemoveImage()
        {
            return new Bitmap(16, 16);
        }
    }
}
