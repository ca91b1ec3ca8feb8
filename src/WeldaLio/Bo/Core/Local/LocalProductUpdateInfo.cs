/*
 * A product update entry marked [Serializable] for runtime serialization: when it was published,
 * its version, a download link and change notes.
 */
using System;

namespace WeldaLio.Bo.Core.Local
{
    [Serializable]
    public class LocalProductUpdateInfo
    {
        public DateTime PublishDate { get; set; }

        public string Version { get; set; }

        public string DownloadLink { get; set; }

        public string Changes { get; set; }
    }
}
