/*
 * Holds a list of connection link strings for reaching remote services.
 */
namespace WeldaLio.Bo.Core.Local
{
    public class LocalRemoteConnections
    {
        public string[] ConnectionLinks { get; set; }
    }
}
