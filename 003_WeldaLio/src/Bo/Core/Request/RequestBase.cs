namespace WeldaLio.Bo.Core.Request
{
    /// <summary>
    /// Base of the requests sent to the licence server.
    /// </summary>
    public abstract class RequestBase
    {
    }
}
