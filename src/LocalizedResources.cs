using System.Drawing;

/// <summary>
/// The tool's art. The pictures are missing: each is a blank placeholder.
/// </summary>
internal static class LocalizedResources
{
    public static Icon GetResourceIcon()
    {
        return WeldaLio.Resources.GetIcon();
    }

    public static Image GetResourceImage002()
    {
        return new Bitmap(16, 16);
    }

    public static Image GetResourceImage011()
    {
        return new Bitmap(16, 16);
    }

    public static Image GetResourceImage030()
    {
        return new Bitmap(16, 16);
    }
}
