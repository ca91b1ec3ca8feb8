/*
 * Carries the response code and message from a news subscription request.
 */
using WeldaLio.Constants;

namespace WeldaLio.Bo.Core.Local
{
    public class LocalSubscribeForNews
    {
        public ClientSubscribeForNewsResponseCode ClientResponseCode { get; set; }

        public string Message { get; set; }
    }
}
