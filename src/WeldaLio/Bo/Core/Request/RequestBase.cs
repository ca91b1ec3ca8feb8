using System;

namespace WeldaLio.Bo.Core.Request
{
    /// <summary>
    /// Base of the requests sent to the licence server: the project and version that ask.
    /// </summary>
    public abstract class RequestBase
    {
        public Guid ProjectId { get; set; }

        public string Version { get; set; }
    }
}
