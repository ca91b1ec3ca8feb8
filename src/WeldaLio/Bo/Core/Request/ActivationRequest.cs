/*
 * An activation request that adds the client's platform bindings to the common request fields.
 */
using WeldaLio.Bo.Core;

namespace WeldaLio.Bo.Core.Request
{
    public class ActivationRequest : RequestBase
    {
        public PlatformBindings PlatformBindings { get; set; }
    }
}
