/*
 * Checks that AbcFactory fault codes keep their subcode name and schema namespace. It checks a
 * receiver code directly. For a sender code it writes a fault message to XML text and reads it
 * back, as it would cross the wire.
 */
using System.IO;
using System.ServiceModel.Channels;
using System.Xml;
using DRAREZA.GIS.GisInterfaceIpc.ContractEntity;
using Xunit;

namespace DRAREZA.GIS.GisInterfaceIpc.Tests
{
    public class AbcFactoryTests
    {
        private const string Schemas = "http://www.drareza.dk/GisInterfaceIpc/2014/06/schemas";

        [Fact]
        public void FaultCodesCarryTheNameInTheSchemaNamespace_AndTheSenderCodeCrossesAMessage()
        {
            var receiver = AbcFactory.CreateReceiverFaultCode("GisBusy");
            Assert.True(receiver.IsReceiverFault);
            Assert.Equal("GisBusy", receiver.SubCode.Name);
            Assert.Equal(Schemas, receiver.SubCode.Namespace);

            // Uses the binding's own message version, so the envelope is written and parsed the
            // way the named-pipe channel would.
            var version = AbcFactory.CreateNamedPipeBinding().MessageVersion;
            var fault = MessageFault.CreateFault(AbcFactory.CreateSenderFaultCode("UnknownFeature"), "Unknown feature");
            var xml = new StringWriter();
            using (var writer = XmlDictionaryWriter.CreateDictionaryWriter(XmlWriter.Create(xml)))
                Message.CreateMessage(version, fault, "fault").WriteMessage(writer);
            // int.MaxValue lifts the header size limit so that it cannot reject the message during
            // the read.
            var message = Message.CreateMessage(XmlReader.Create(new StringReader(xml.ToString())), int.MaxValue, version);

            // Rebuilding the fault from the parsed message shows that the subcode survived
            // serialization, not just construction.
            var code = MessageFault.CreateFault(message, int.MaxValue).Code;
            Assert.True(code.IsSenderFault);
            Assert.Equal("UnknownFeature", code.SubCode.Name);
            Assert.Equal(Schemas, code.SubCode.Namespace);
        }
    }
}
