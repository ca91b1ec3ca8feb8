/*
 * Collects one unbind result per hardware item in a batch unbind.
 */
namespace WeldaLio.Bo.Core.Local
{
    public class LocalUnbindManyHardware
    {
        public LocalUnbindHardwareResult[] UnbindResults { get; set; }
    }
}
