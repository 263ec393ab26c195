/*
 * Bare exception type carrying no message or extra data.
 */
using ZpsCOMLib.WcfService;
using System.ServiceModel.Channels;

namespace ZpsCOMLib {
    public class TryItAgainException : System.Exception
    {
        public TryItAgainException()
        {
        }
    }
}
