/*
 * Hosts a small in-memory GIS service over named pipes and keeps it running until Enter is
 * pressed. GisService answers each IIpcService call from two static dictionaries and one static
 * selection string. Calls that change state, SetSelectionOnMap and CreateLayerWithNewData, are
 * therefore seen by later reads such as GetSelection, GetSelectedFeatures and GisAppStatus. Main
 * wraps the service type in ServiceHandler, subscribes to its messages before opening it, and
 * relies on the using block to stop it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.ServiceModel;
using DRAREZA.GIS.GisInterfaceIpc.ContractEntity;

namespace DRAREZA.GIS.GisInterfaceIpc.Example
{
    // The GIS application's own IIpcService, over a few layers held in memory.
    public class GisService : IIpcService
    {
        /// <summary>
        /// Maps each layer name to the WKT geometries it holds; being static, it is shared by every
        /// GisService instance.
        /// </summary>
        private static readonly Dictionary<string, List<string>> Layers = new Dictionary<string, List<string>>
        {
            { "Matrikler", new List<string> { "POLYGON ((0 0, 10 0, 10 10, 0 10, 0 0))" } },
            { "Bygninger", new List<string> { "POINT (5 5)", "POINT (8 2)" } },
        };
        /// <summary>
        /// Maps column name to type name; the same dictionary object is handed out for every layer.
        /// </summary>
        private static readonly Dictionary<string, string> Columns = new Dictionary<string, string>
        {
            { "ID", "Int32" }, { "Wkt", "String" },
        };
        /// <summary>
        /// Null means no selection; this decides whether the selection results carry a row and what
        /// SelectionMade reports.
        /// </summary>
        private static string selection;

        public string Echo(string echoValue)
        {
            return echoValue;
        }

        public FeatureDataSet GetSelectedFeatures(FeatureColumnsType featureColumns)
        {
            var rows = new List<FeatureDataRow>();
            // The single table is always returned, with one row when a selection exists and none
            // otherwise.
            if (selection != null)
                rows.Add(new FeatureDataRow { Geometry = new Geometry { Wkt = selection } });
            return new FeatureDataSet { Tables = new List<FeatureDataTable> { new FeatureDataTable { Rows = rows } } };
        }

        public GISAppStatus GisAppStatus()
        {
            return new GISAppStatus
            {
                DataContent = new[] { DataContent.MatrikelID, DataContent.BygningID },
                MapWindowCount = 1,
                SelectionMade = selection != null
            };
        }

        public List<Feature> GetAvailableFeatures()
        {
            return Layers.Keys.Select(name => new Feature { FeatureName = name, AttributeList = Columns }).ToList();
        }

        public Dictionary<string, string> GetFeatureColumns(string featureName)
        {
            if (!Layers.ContainsKey(featureName))
                throw new FaultException("Unknown feature: " + featureName, AbcFactory.CreateSenderFaultCode("UnknownFeature"));
            return Columns;
        }

        public DataResult GetSelection()
        {
            var dataSet = new DataSet("Selection");
            var table = dataSet.Tables.Add("Selection");
            table.Columns.Add("Wkt", typeof(string));
            if (selection != null)
                table.Rows.Add(selection);
            return new DataResult
            {
                DataAction = DataAction.Marker,
                DataContent = DataContent.Data,
                DataSet = dataSet,
                JoinDescription = new JoinDescription { JoinType = JoinType.IngenJoin },
                COLUMN_FIELD_DESCRIPTION_NAME = "Wkt"
            };
        }

        public List<string> GetLayerNames()
        {
            return Layers.Keys.ToList();
        }

        public void CreateLayerWithNewData(string sNewData)
        {
            // The name comes from the current count, so with the two seeded layers the first call
            // adds "Nye data 2" and the next "Nye data 3"; assigning through the indexer
            // overwrites a layer that already has the name.
            Layers["Nye data " + Layers.Count] = new List<string> { sNewData };
        }

        public void SetSelectionOnMap(string sSelection)
        {
            selection = sSelection;
        }
    }

    public static class Program
    {
        public static void Main(string[] args)
        {
            // The first argument, if given, is the relative address appended to the handler's
            // base; otherwise "GisInterfaceIpc" is used.
            using (var handler = new ServiceHandler<GisService>(args.Length > 0 ? args[0] : "GisInterfaceIpc"))
            {
                // Subscribed before Open so that the startup message is printed too.
                handler.Message += (sender, e) => Console.WriteLine(e.Message);
                handler.Open();
                Console.WriteLine("Clients connect to " + handler.AbsoluteAddress);
                Console.WriteLine("Press Enter to stop.");
                Console.ReadLine();
            }
        }
    }
}
