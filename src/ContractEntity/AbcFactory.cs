/*
 * Supplies the shared WCF settings for the pipe connection. It provides sender and receiver fault
 * codes in the contracts' schema namespace, a configured named-pipe binding and the local base
 * address. All members are static and hold no state. ServiceHandler joins BaseEndpointAddress with
 * its relative path and hosts the endpoint on the binding from CreateNamedPipeBinding.
 */
using System;
using System.Net.Security;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace DRAREZA.GIS.GisInterfaceIpc.ContractEntity
{
	public abstract class AbcFactory
	{
		/// <summary>
		/// The fault code is built in the same namespace that the data contracts use.
		/// </summary>
		public static FaultCode CreateSenderFaultCode(string name)
		{
			return FaultCode.CreateSenderFaultCode(name, "http://www.drareza.dk/GisInterfaceIpc/2014/06/schemas");
		}

		public static FaultCode CreateReceiverFaultCode(string name)
		{
			return FaultCode.CreateReceiverFaultCode(name, "http://www.drareza.dk/GisInterfaceIpc/2014/06/schemas");
		}

		public static Binding CreateNamedPipeBinding()
		{
			// Open and close get 5 seconds. Send and receive get 600 seconds, which is 10 minutes,
			// for long-running calls.
			const int openTimeout = 5;
			const int processingTimeout = 600;
			var receiveTimeout = new TimeSpan(0, 0, processingTimeout);
			var timeout = new TimeSpan(0, 0, openTimeout);
			var binding = new NetNamedPipeBinding
			              {
				              CloseTimeout = timeout, 
							  OpenTimeout = timeout, 
							  ReceiveTimeout = receiveTimeout, 
							  SendTimeout = receiveTimeout, 
							  TransactionFlow = false, 
							  TransferMode = TransferMode.Buffered, 
							  TransactionProtocol = TransactionProtocol.OleTransactions, 
							  HostNameComparisonMode = HostNameComparisonMode.StrongWildcard, 
							  MaxBufferPoolSize = 5 * 1024 * 1024, // 5 MB  
							  MaxBufferSize = 1024 * 1024 * 1024, // 1 GB
							  MaxConnections = 10, 
							  MaxReceivedMessageSize = 1024 * 1024 * 1024
			              };
			binding.Security.Mode = NetNamedPipeSecurityMode.None; // No encryption and no authentication.
			binding.Security.Transport.ProtectionLevel = ProtectionLevel.None; // No integrity also.
			// The chained assignment gives all four reader quotas the same 1 GB limit
			// (1,073,741,824), matching MaxReceivedMessageSize.
			binding.ReaderQuotas.MaxBytesPerRead = binding.ReaderQuotas.MaxArrayLength = binding.ReaderQuotas.MaxStringContentLength = binding.ReaderQuotas.MaxNameTableCharCount = 1024 * 1024 * 1024; // 1 GB
			binding.ReaderQuotas.MaxDepth = 100;
			return binding;
		}

		public static Uri BaseEndpointAddress()
		{
			// The base address has no path, so endpoints tell themselves apart only by the
			// relative address added to it.
			return new Uri(@"net.pipe://localhost");
		}

	}
}
