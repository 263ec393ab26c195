// Stand-in for ZpsHost.exe: the server side of a WCF contract, which the client packages don't have.
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.Xml;

namespace ZpsHost
{
    /// <summary>
    /// Serves the operations of one service contract, found from its description: reads a
    /// request's parameters, has them answered, and writes the reply, or a fault for an exception.
    /// </summary>
    class Dispatcher
    {
        readonly ContractDescription contract;

        public Dispatcher(Type contractType)
        {
            contract = ContractDescription.GetContract(contractType);
        }

        public Message Dispatch(Message request, string action, Func<OperationDescription, object[], object> invoke)
        {
            try
            {
                OperationDescription op = contract.Operations.FirstOrDefault(o => o.Messages[0].Action == action)
                    ?? throw new ActionNotSupportedException("No operation has the action " + action);
                MessageBodyDescription body = op.Messages[0].Body;
                object[] args = new object[body.Parts.Count];
                using (XmlDictionaryReader reader = request.GetReaderAtBodyContents())
                {
                    reader.ReadStartElement(body.WrapperName, body.WrapperNamespace);
                    for (int i = 0; i < args.Length; i++)
                    {
                        MessagePartDescription part = body.Parts[i];
                        args[i] = new DataContractSerializer(part.Type, part.Name, part.Namespace).ReadObject(reader);
                    }
                }
                return Message.CreateMessage(request.Version, op.Messages[1].Action, new ReplyWriter(op.Messages[1].Body, invoke(op, args)));
            }
            catch (Exception error)
            {
                return Message.CreateMessage(request.Version, new FaultCode("Receiver"), error.Message, (string)null);
            }
        }

        /// <summary>
        /// Writes the reply's wrapper element and, unless the operation is void, its result.
        /// </summary>
        class ReplyWriter : BodyWriter
        {
            readonly MessageBodyDescription body;
            readonly object result;

            public ReplyWriter(MessageBodyDescription body, object result) : base(true)
            {
                this.body = body;
                this.result = result;
            }

            protected override void OnWriteBodyContents(XmlDictionaryWriter writer)
            {
                writer.WriteStartElement(body.WrapperName, body.WrapperNamespace);
                MessagePartDescription part = body.ReturnValue;
                if (part.Type != typeof(void))
                {
                    new DataContractSerializer(part.Type, part.Name, part.Namespace).WriteObject(writer, result);
                }
                writer.WriteEndElement();
            }
        }
    }
}
