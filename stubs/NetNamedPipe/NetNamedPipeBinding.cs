// Stand-in for WCF's NetNamedPipeBinding, which is Windows-only and not served by the WCF client
// packages on NuGet. It carries each request and its reply, binary-encoded, over a local named pipe
// (System.IO.Pipes). The ZpsHost.exe stand-in listens with NamedPipeTransport below.
using System;
using System.IO;
using System.IO.Pipes;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading.Tasks;
using NetNamedPipe;

namespace System.ServiceModel
{
    /// <summary>
    /// Binary encoding over a named pipe; the timeouts are Binding's own.
    /// </summary>
    public class NetNamedPipeBinding : Binding
    {
        public long MaxReceivedMessageSize { get; set; } = 65536;

        public override string Scheme
        {
            get { return "net.pipe"; }
        }

        public override BindingElementCollection CreateBindingElements()
        {
            return new BindingElementCollection
            {
                new BinaryMessageEncodingBindingElement(),
                new NamedPipeTransportBindingElement { MaxReceivedMessageSize = MaxReceivedMessageSize }
            };
        }
    }

    /// <summary>
    /// The pipe-name rule and the message framing, shared by the client channel and the host.
    /// </summary>
    public static class NamedPipeTransport
    {
        /// <summary>
        /// How long a client waits for a listening pipe before EndpointNotFoundException.
        /// </summary>
        public const int ConnectTimeout = 1000;

        /// <summary>
        /// The pipe name of an endpoint address: its path with '/' as '.', so
        /// net.pipe://localhost/ZpsCC/Api/ listens on "ZpsCC.Api".
        /// </summary>
        public static string PipeName(Uri address)
        {
            return address.AbsolutePath.Trim('/').Replace('/', '.');
        }

        /// <summary>
        /// Writes one frame: the encoded message's length as 4 bytes, then the message.
        /// </summary>
        public static void Send(Stream pipe, Message message, MessageEncoder encoder)
        {
            MemoryStream body = new MemoryStream();
            encoder.WriteMessage(message, body);
            pipe.Write(BitConverter.GetBytes((int)body.Length), 0, 4);
            body.WriteTo(pipe);
            pipe.Flush();
        }

        /// <summary>
        /// Reads one frame and decodes it; null when the other end has closed the pipe.
        /// </summary>
        public static Message Receive(Stream pipe, MessageEncoder encoder, long maxSize)
        {
            byte[] length = new byte[4];
            if (pipe.ReadAtLeast(length, 4, false) < 4)
            {
                return null;
            }
            int size = BitConverter.ToInt32(length, 0);
            if (size > maxSize)
            {
                throw new QuotaExceededException(string.Format("The message of {0} bytes exceeds MaxReceivedMessageSize ({1}).", size, maxSize));
            }
            byte[] body = new byte[size];
            pipe.ReadExactly(body, 0, size);
            return encoder.ReadMessage(new MemoryStream(body), int.MaxValue, encoder.ContentType);
        }
    }
}

// WCF takes a CommunicationObject whose namespace starts with System.ServiceModel for one of its
// own and skips its OnOpen and OnClose, so the channel classes stand apart.
namespace NetNamedPipe
{
    class NamedPipeTransportBindingElement : TransportBindingElement
    {
        public override string Scheme
        {
            get { return "net.pipe"; }
        }

        public override BindingElement Clone()
        {
            return new NamedPipeTransportBindingElement { MaxReceivedMessageSize = MaxReceivedMessageSize };
        }

        public override bool CanBuildChannelFactory<TChannel>(BindingContext context)
        {
            return typeof(TChannel) == typeof(IRequestChannel);
        }

        public override IChannelFactory<TChannel> BuildChannelFactory<TChannel>(BindingContext context)
        {
            MessageEncoder encoder = context.BindingParameters.Find<MessageEncodingBindingElement>().CreateMessageEncoderFactory().Encoder;
            return (IChannelFactory<TChannel>)(object)new NamedPipeChannelFactory(context.Binding, encoder, MaxReceivedMessageSize);
        }
    }

    class NamedPipeChannelFactory : ChannelFactoryBase<IRequestChannel>
    {
        readonly MessageEncoder encoder;
        readonly long maxReceivedMessageSize;

        public NamedPipeChannelFactory(Binding binding, MessageEncoder encoder, long maxReceivedMessageSize) : base(binding)
        {
            this.encoder = encoder;
            this.maxReceivedMessageSize = maxReceivedMessageSize;
        }

        protected override IRequestChannel OnCreateChannel(EndpointAddress address, Uri via)
        {
            return new NamedPipeRequestChannel(this, address, via, encoder, maxReceivedMessageSize);
        }

        protected override void OnOpen(TimeSpan timeout)
        {
        }

        protected override IAsyncResult OnBeginOpen(TimeSpan timeout, AsyncCallback callback, object state)
        {
            return Begin(() => { OnOpen(timeout); return true; }, callback, state);
        }

        protected override void OnEndOpen(IAsyncResult result)
        {
            ((Task)result).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Runs a step as a task, which is the IAsyncResult that the Begin/End pairs hand around.
        /// </summary>
        internal static Task<T> Begin<T>(Func<T> step, AsyncCallback callback, object state)
        {
            Task<T> task = Task.Factory.StartNew(s => step(), state);
            if (callback != null)
            {
                task.ContinueWith(t => callback(t));
            }
            return task;
        }
    }

    /// <summary>
    /// One pipe connection per channel, opened with the channel; requests on it take turns.
    /// </summary>
    class NamedPipeRequestChannel : ChannelBase, IRequestChannel
    {
        readonly MessageEncoder encoder;
        readonly long maxReceivedMessageSize;
        readonly object turn = new object();
        NamedPipeClientStream pipe;

        public NamedPipeRequestChannel(ChannelManagerBase manager, EndpointAddress address, Uri via, MessageEncoder encoder, long maxReceivedMessageSize) : base(manager)
        {
            RemoteAddress = address;
            Via = via;
            this.encoder = encoder;
            this.maxReceivedMessageSize = maxReceivedMessageSize;
        }

        public EndpointAddress RemoteAddress { get; private set; }

        public Uri Via { get; private set; }

        protected override void OnOpen(TimeSpan timeout)
        {
            pipe = new NamedPipeClientStream(".", NamedPipeTransport.PipeName(Via), PipeDirection.InOut);
            try
            {
                pipe.Connect(NamedPipeTransport.ConnectTimeout);
            }
            catch (TimeoutException error)
            {
                pipe.Dispose();
                throw new EndpointNotFoundException(string.Format("There was no endpoint listening at {0}.", Via), error);
            }
        }

        public Message Request(Message message, TimeSpan timeout)
        {
            lock (turn)
            {
                try
                {
                    NamedPipeTransport.Send(pipe, message, encoder);
                    Message reply = NamedPipeTransport.Receive(pipe, encoder, maxReceivedMessageSize);
                    if (reply == null)
                    {
                        throw new EndOfStreamException();
                    }
                    return reply;
                }
                catch (IOException error)
                {
                    // The host has gone: as over the real transport, the session's channel faults.
                    Fault();
                    throw new CommunicationException(string.Format("The pipe at {0} was closed by the host.", Via), error);
                }
            }
        }

        public Message Request(Message message)
        {
            return Request(message, DefaultSendTimeout);
        }

        public IAsyncResult BeginRequest(Message message, TimeSpan timeout, AsyncCallback callback, object state)
        {
            return NamedPipeChannelFactory.Begin(() => Request(message, timeout), callback, state);
        }

        public IAsyncResult BeginRequest(Message message, AsyncCallback callback, object state)
        {
            return BeginRequest(message, DefaultSendTimeout, callback, state);
        }

        public Message EndRequest(IAsyncResult result)
        {
            return ((Task<Message>)result).GetAwaiter().GetResult();
        }

        protected override void OnAbort()
        {
            pipe?.Dispose();
        }

        protected override void OnClose(TimeSpan timeout)
        {
            pipe?.Dispose();
        }

        protected override IAsyncResult OnBeginClose(TimeSpan timeout, AsyncCallback callback, object state)
        {
            return NamedPipeChannelFactory.Begin(() => { OnClose(timeout); return true; }, callback, state);
        }

        protected override void OnEndClose(IAsyncResult result)
        {
            ((Task)result).GetAwaiter().GetResult();
        }

        protected override IAsyncResult OnBeginOpen(TimeSpan timeout, AsyncCallback callback, object state)
        {
            return NamedPipeChannelFactory.Begin(() => { OnOpen(timeout); return true; }, callback, state);
        }

        protected override void OnEndOpen(IAsyncResult result)
        {
            ((Task)result).GetAwaiter().GetResult();
        }
    }
}
