/*
 * Exercises the ServiceHandler lifecycle: the messages raised on open and stop, refusing a double
 * open, reopening after Close, retrying a failing open, and how AbsoluteAddress is built.
 */
using System;
using System.Collections.Generic;
using DRAREZA.GIS.GisInterfaceIpc.ContractEntity;
using DRAREZA.GIS.GisInterfaceIpc.Example;
using Xunit;

namespace DRAREZA.GIS.GisInterfaceIpc.Tests
{
    public class ServiceHandlerTests
    {
        [Fact]
        public void OpenReportsToSubscribersThatThrow_RefusesASecondOpen_AndReopensAfterClose()
        {
            var messages = new List<string>();
            using (var handler = new ServiceHandler<GisService>("GisInterfaceIpcTests"))
            {
                // This subscriber throws on purpose, to show that a failing subscriber neither
                // stops Open or Close nor keeps later messages from arriving.
                handler.Message += (sender, e) =>
                {
                    messages.Add(e.Message);
                    throw new InvalidOperationException("subscriber fault");
                };
                handler.Open();
                var ex = Assert.Throws<Exception>(() => handler.Open());
                Assert.Equal("Service is already started. Call close first.", ex.Message);
                handler.Close();
                handler.Open();
            }
            // The fourth message comes from disposal at the end of the using block, since Close is
            // called only once.
            Assert.Equal(new[] { "Service is running...", "Service is stopped.", "Service is running...", "Service is stopped." }, messages);
        }

        [Fact]
        public void OpenRetriesFiveTimesThenThrows()
        {
            var messages = new List<string>();
            // An interface type cannot be hosted, so every open attempt fails.
            var handler = new ServiceHandler<IIpcService>("GisInterfaceIpcTests");
            handler.Message += (sender, e) => messages.Add(e.Message);
            var ex = Assert.ThrowsAny<Exception>(() => handler.Open());
            Assert.Contains("ServiceHost only supports 'class' service types", ex.Message);
            // Five retry messages come before the exception reaches the caller.
            Assert.Equal(5, messages.Count);
            Assert.All(messages, m => Assert.StartsWith("Failed opening service, retrying... ", m));
        }

        [Fact]
        public void AbsoluteAddressIsTheBaseFollowedByTheRelativeAddress()
        {
            Assert.Equal("net.pipe://localhost/gis", new ServiceHandler<GisService>("gis").AbsoluteAddress);
            // An empty relative address leaves the base address alone, ending in a slash.
            Assert.Equal("net.pipe://localhost/", new ServiceHandler<GisService>("").AbsoluteAddress);
        }
    }
}
