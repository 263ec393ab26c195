// Stand-in for ZpsHost.exe, the host program that ApiService starts from the folder of
// ZpsCOMLib.dll and calls over WCF; the real one can't be had here.
using System;
using System.IO;
using System.IO.Pipes;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Text;
using System.Threading;
using System.Xml;
using ZpsCOMLib.TestService;
using ZpsCOMLib.WcfService;

namespace ZpsHost
{
    /// <summary>
    /// Serves IWcfApiService on the pipe address it is given and ITestService over HTTP, and ends
    /// by itself after two minutes without a request.
    /// </summary>
    static class Program
    {
        const string TestAddress = "http://localhost:8733/ZpsCloudConnector/TestService/";
        static readonly TimeSpan IdleTime = TimeSpan.FromMinutes(2);
        static long lastRequest = Environment.TickCount64;

        static void Main(string[] args)
        {
            string pipeName = NamedPipeTransport.PipeName(new Uri(args[0]));
            NamedPipeServerStream pipe = Listen(pipeName);
            new Thread(ServeTest) { IsBackground = true }.Start();
            new Thread(EndWhenIdle) { IsBackground = true }.Start();
            Dispatcher api = new Dispatcher(typeof(IWcfApiService));
            while (true)
            {
                pipe.WaitForConnection();
                NamedPipeServerStream connection = pipe;
                pipe = Listen(pipeName);
                new Thread(() => Serve(connection, api)) { IsBackground = true }.Start();
            }
        }

        static NamedPipeServerStream Listen(string pipeName)
        {
            return new NamedPipeServerStream(pipeName, PipeDirection.InOut, NamedPipeServerStream.MaxAllowedServerInstances);
        }

        /// <summary>
        /// Answers one client's requests, in a session of its own, until it closes the pipe.
        /// </summary>
        static void Serve(NamedPipeServerStream pipe, Dispatcher api)
        {
            BinaryMessageEncodingBindingElement encoding = new BinaryMessageEncodingBindingElement();
            XmlDictionaryReaderQuotas.Max.CopyTo(encoding.ReaderQuotas);
            MessageEncoder encoder = encoding.CreateMessageEncoderFactory().Encoder;
            ApiSession session = new ApiSession();
            try
            {
                using (pipe)
                {
                    Message request;
                    while ((request = NamedPipeTransport.Receive(pipe, encoder, long.MaxValue)) != null)
                    {
                        Interlocked.Exchange(ref lastRequest, Environment.TickCount64);
                        NamedPipeTransport.Send(pipe, api.Dispatch(request, request.Headers.Action, session.Invoke), encoder);
                    }
                }
            }
            catch (IOException)
            {
                // The client went away in the middle of a request.
            }
        }

        /// <summary>
        /// Serves ITestService as SOAP 1.1 over HTTP, the way BasicHttpBinding calls it.
        /// </summary>
        static void ServeTest()
        {
            Dispatcher test = new Dispatcher(typeof(ITestService));
            MessageEncoder encoder = new TextMessageEncodingBindingElement(MessageVersion.Soap11, Encoding.UTF8).CreateMessageEncoderFactory().Encoder;
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(TestAddress);
            listener.Start();
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                Interlocked.Exchange(ref lastRequest, Environment.TickCount64);
                Message request = encoder.ReadMessage(context.Request.InputStream, int.MaxValue, context.Request.ContentType);
                Message reply = test.Dispatch(request, context.Request.Headers["SOAPAction"].Trim('"'), (op, args) => op.SyncMethod.Invoke(new TestService(), args));
                // SOAP 1.1 over HTTP carries the action in the SOAPAction header, not in the envelope.
                reply.Headers.Action = null;
                context.Response.StatusCode = reply.IsFault ? 500 : 200;
                context.Response.ContentType = encoder.ContentType;
                encoder.WriteMessage(reply, context.Response.OutputStream);
                context.Response.Close();
            }
        }

        static void EndWhenIdle()
        {
            while (Environment.TickCount64 - Interlocked.Read(ref lastRequest) < IdleTime.TotalMilliseconds)
            {
                Thread.Sleep(1000);
            }
            Environment.Exit(0);
        }
    }

    class TestService : ITestService
    {
        public int Add(int a, int b)
        {
            return a + b;
        }
    }
}
