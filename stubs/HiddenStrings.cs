// Stand-in for the code's hidden strings. The real tables are hidden from a reader and are not
// decoded here: each lookup gives a marker made of its id alone.

/// <summary>Stand-in: returns the marker of a hidden string.</summary>
public static class ResourceKeyDecoder
{
    public static string GetString(int id)
    {
        return "[" + id + "]";
    }
}

namespace WeldaLio.BusinessLogic.Implementation
{
    /// <summary>Stand-in: returns the marker of a hidden string.</summary>
    internal static class clsEmbeddedResourceManager
    {
        public static string GetString(int id)
        {
            return ResourceKeyDecoder.GetString(id);
        }
    }
}
