/*
 * Hosts service type T on a local named pipe and manages its lifecycle. Open builds a ServiceHost
 * at the base address, adds one IIpcService endpoint at RelativeAddress with the factory binding,
 * and enables exception detail in faults before opening. Close shuts the host down, and Dispose
 * calls Close. Both report progress through Trace and the Message event. The host field is the
 * shared state: Open refuses to run while it is set and Close clears it, so calls must alternate
 * Open then Close.
 */
using System;
using System.Diagnostics;
using System.Threading;
using DRAREZA.GIS.GisInterfaceIpc.Server;
using System.ServiceModel;
using System.ServiceModel.Description;

namespace DRAREZA.GIS.GisInterfaceIpc.ContractEntity
{
    public class ServiceHandler<T> : IDisposable
    {
        public string RelativeAddress { get; private set;}
        private ServiceHost host;
        /// <summary>
        /// The relative part is appended as text after the base URI's AbsoluteUri, with no
        /// separator added.
        /// </summary>
        public string AbsoluteAddress
        {
            get
            {
                if (string.IsNullOrEmpty(RelativeAddress))
                    return AbcFactory.BaseEndpointAddress().AbsoluteUri;
                return AbcFactory.BaseEndpointAddress().AbsoluteUri + RelativeAddress;
            }
        }

        public ServiceHandler(string relativeAddress)
        {
            ConsequtiveRetries = 0;
            RelativeAddress = relativeAddress;
        }

	    public event EventHandler<ServiceFactoryMessageEventArg> Message;

	    /// <summary>
	    /// The handler is copied to a local first, so an unsubscribe between the check and the call
	    /// cannot null it. Subscriber exceptions are traced and swallowed so they cannot interrupt
	    /// Open or Close.
	    /// </summary>
	    private void OnMessage(ServiceFactoryMessageEventArg e)
        {
            EventHandler<ServiceFactoryMessageEventArg> handler = Message;
            if (handler != null)
                try
                {
                    handler(this, e);
                }
                catch (Exception ex)
                {
                    Trace.TraceError(ex.Message);
                }
        }
        /// <summary>
        /// If a graceful close throws, the error is reported and the host is aborted, and a failure
        /// of Abort is ignored. The stopped message is raised even when no host existed.
        /// </summary>
        public void Close()
        {
            try
            {
                if (host != null)
                {
                    host.Close();
                }
                const string msg = "Service is stopped.";
                Trace.TraceInformation(msg);
                OnMessage(new ServiceFactoryMessageEventArg(msg));
            }
            catch (Exception ex)
            {
                var msg = ex.ToString();
                Trace.TraceError(msg);
                OnMessage(new ServiceFactoryMessageEventArg(msg));
                try
                {
                    host.Abort();
                }
                catch (Exception)
                {
                }
            }
            // Resetting the counter and clearing host lets a later Open start fresh.
            ConsequtiveRetries = 0;
            host = null;
        }
        public void Open()
        {
            // A second Open without Close would otherwise leak the running host.
            if (host != null) throw new Exception("Service is already started. Call close first.");
            try
            {
                // use service address without a relative address part
                var baseAddresses = new[] {AbcFactory.BaseEndpointAddress()};
                // T is the service implementation and must implement IIpcService. Otherwise
                // endpoint setup throws inside the try and goes through the retry path.
                host = new ServiceHost(typeof(T), baseAddresses);
                // A null relative address becomes empty, which places the endpoint directly on the
                // base address.
                host.AddServiceEndpoint(typeof (IIpcService), AbcFactory.CreateNamedPipeBinding(),
                                        RelativeAddress ?? string.Empty);
                const string msg = "Service is running...";
		        
                var serviceDebug = new ServiceDebugBehavior()
                {
                    IncludeExceptionDetailInFaults = true,
                    HttpHelpPageEnabled = false,
                    HttpsHelpPageEnabled = false
                };
                // Behaviors is keyed by type, so adding a second ServiceDebugBehavior would throw.
                // An existing one, for example from configuration, is updated instead.
                var existingServiceDebug = host.Description.Behaviors.Find<ServiceDebugBehavior>();
                if (existingServiceDebug == null)
                {
                    host.Description.Behaviors.Add(serviceDebug);
                }
                else
                {
                    existingServiceDebug.IncludeExceptionDetailInFaults = true;
                }

                host.Open();

                Trace.TraceInformation(msg);
                OnMessage(new ServiceFactoryMessageEventArg(msg));
            }
            catch (Exception ex)
            {
                // Tears down the partly built host, waits one second and reopens by recursion. The
                // counter survives across the recursive calls. Failures one to five each retry,
                // and the sixth failure rethrows, so there are at most six attempts. After a
                // rethrow the counter stays at 5, so a later Open does not retry until Close
                // resets it.
                try
                {
                    host.Close();
                }
                catch (Exception)
                {
                    try
                    {
                        host.Abort();
                    }
                    catch (Exception)
                    {
                    }
                }
                host = null;
                Thread.Sleep(1000);
                if (ConsequtiveRetries < 5)
                {
                    var msg = "Failed opening service, retrying... " + ex;
                    Trace.TraceWarning(msg);
                    OnMessage(new ServiceFactoryMessageEventArg(msg));
                    ConsequtiveRetries++;
                    Open();
                }
                else
                {
                    throw ex;
                }
            }
            // Reached after success. When a retry succeeds, each enclosing call also resumes here
            // and resets the counter again.
            ConsequtiveRetries = 0;
        }

        /// <summary>
        /// Counts failed attempts within the current Open sequence.
        /// </summary>
        private int ConsequtiveRetries;
        #region IDisposable
        /// <summary>
        /// Disposing delegates to Close, so it also raises the stopped message when nothing was
        /// opened.
        /// </summary>
        public void Dispose()
        {
            Close();
        }
        #endregion
    }
}
