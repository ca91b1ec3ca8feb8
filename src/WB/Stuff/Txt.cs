using System.Resources;

namespace WB.Stuff
{
    /// <summary>
    /// The tool's message table, kept in Txt.resx.
    /// </summary>
    public static class Txt
    {
        private static readonly ResourceManager Messages = new ResourceManager("WB.Stuff.Txt", typeof(Txt).Assembly);

        public static string get(string key)
        {
            return Messages.GetString(key);
        }
    }
}
