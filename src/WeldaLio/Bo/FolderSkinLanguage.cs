using System.Collections.Generic;

namespace WeldaLio.Bo
{
    /// <summary>
    /// One language of a skin: its display name, the folder named after its culture, and whether it
    /// is the default.
    /// </summary>
    public class FolderSkinLanguage
    {
        public string Language { get; set; }

        public string Folder { get; set; }

        public bool IsDefault { get; set; }

        /// <summary>
        /// Two languages are the same when they use the same folder.
        /// </summary>
        public static readonly IEqualityComparer<FolderSkinLanguage> LanguageIsDefaultFolderComparer = new FolderComparer();

        private sealed class FolderComparer : IEqualityComparer<FolderSkinLanguage>
        {
            public bool Equals(FolderSkinLanguage x, FolderSkinLanguage y)
            {
                return string.Equals(x.Folder, y.Folder);
            }

            public int GetHashCode(FolderSkinLanguage obj)
            {
                return (obj.Folder ?? string.Empty).GetHashCode();
            }
        }
    }
}
