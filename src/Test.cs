/*
 * COM class for testing calls from COM clients: Add gets its sum from a local WCF test service
 * over HTTP, while Error and Dispose always throw.
 */
using System.Runtime.InteropServices;
using ZpsCOMLib.TestService;
using System.ServiceModel;

namespace ZpsCOMLib 
{
    /// <summary>
    /// With ClassInterfaceType.None, COM callers see this class only through ITest.
    /// </summary>
    [GuidAttribute("EC0161BF-A02B-4802-935E-3AF7DC60E658")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class Test : ITest, System.IDisposable {
        public int Add(int a, int b) {
            // A new client with a basic HTTP binding and a fixed local address is built for each
            // call.
            TestServiceClient client = new TestServiceClient(new BasicHttpBinding(), new EndpointAddress("http://localhost:8733/ZpsCloudConnector/TestService"));
            int sum = client.Add(a, b);
            // Closed after the call, so channels don't pile up over calls.
            client.Close();
            return sum;
        }

        public void Error() {
            throw new System.Exception("Moje chyba sorry");
        }

        public void Dispose() {
            throw new System.Exception("Dispose");
        }
    }
}
