/*
 * A published product update: its date, a display version, an internal version string, a download
 * link, change notes, and whether it starts a new trial.
 */
using System;

namespace WeldaLio.Bo.Core
{
    [Serializable]
    public class ProductUpdateInfo
    {
        public DateTime DatePublished { get; set; }

        public string Version { get; set; }

        public string VersionInternal { get; set; }

        public string DownloadLink { get; set; }

        public string Changes { get; set; }

        public bool NewTrial { get; set; }
    }
}
