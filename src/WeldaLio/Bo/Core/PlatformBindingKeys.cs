/*
 * Names the binding keys that apply to a given platform type.
 */
namespace WeldaLio.Bo.Core
{
    public class PlatformBindingKeys
    {
        public PlatformType PlatformType { get; set; }

        public string[] BindingNames { get; set; }
    }
}
