/*
 * Declares the service contract that ServiceHandler exposes on its named-pipe endpoint. Every
 * operation is request-reply, including the void ones, so callers wait for completion or a fault.
 * The operations read features, columns, layers, selection and status. Data is sent back to the
 * map through the two string parameters.
 */
using System.Collections.Generic;
using System.ServiceModel;

namespace DRAREZA.GIS.GisInterfaceIpc.ContractEntity
{
    [ServiceContract(Namespace = "http://www.drareza.dk/GisInterfaceIpc/2014/06")]
    public interface IIpcService
    {
        [OperationContract]
        string Echo(string echoValue);

        [OperationContract]
        FeatureDataSet GetSelectedFeatures(FeatureColumnsType featureColumns);

        [OperationContract] 
        GISAppStatus GisAppStatus();
        [OperationContract]
        List<Feature> GetAvailableFeatures();
        [OperationContract]
        Dictionary<string, string> GetFeatureColumns(string featureName);

        [OperationContract]
        DataResult GetSelection();
        [OperationContract]
        List<string> GetLayerNames();
        [OperationContract]
        void CreateLayerWithNewData(string sNewData);
        [OperationContract]
        void SetSelectionOnMap(string sSelection);
    }
}
