/*
 * Carries the status returned by GisAppStatus: an array of DataContent values, the number of map
 * windows and a flag telling whether a selection was made.
 */
using System.Runtime.Serialization;

namespace DRAREZA.GIS.GisInterfaceIpc.ContractEntity
{
	[DataContract(Namespace = "http://www.drareza.dk/GisInterfaceIpc/2014/06/schemas")]
	public class GISAppStatus
	{ 
            [DataMember(IsRequired = true)]
            public DataContent[] DataContent { get; set; }
            [DataMember(IsRequired = true)]
            public int MapWindowCount { get; set; }
            [DataMember(IsRequired = true)]
            public bool SelectionMade { get; set; }
	    
	}
}
