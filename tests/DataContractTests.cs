/*
 * Round-trips DataResult, FeatureDataSet and GISAppStatus through DataContractSerializer and
 * checks that every field a client reads comes back with the same values. This covers a DataSet
 * with typed columns, nested join descriptions, lists of geometries and an enum array.
 */
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Runtime.Serialization;
using DRAREZA.GIS.GisInterfaceIpc.ContractEntity;
using Xunit;

namespace DRAREZA.GIS.GisInterfaceIpc.Tests
{
    public class DataContractTests
    {
        // Writes and reads the value as WCF does with each message body.
        private static T RoundTrip<T>(T value)
        {
            var serializer = new DataContractSerializer(typeof(T));
            using (var stream = new MemoryStream())
            {
                serializer.WriteObject(stream, value);
                // The stream must be rewound; otherwise ReadObject would start at the end of the
                // written data and find nothing.
                stream.Position = 0;
                return (T)serializer.ReadObject(stream);
            }
        }

        [Fact]
        public void DataResultFeatureDataSetAndGisAppStatusComeBackEqual()
        {
            var dataSet = new DataSet("Result");
            var table = dataSet.Tables.Add("Ejendomme");
            // The int column checks that 42 comes back as an int, not as text, since ItemArray is
            // compared with typed values.
            table.Columns.Add("MatrikelID", typeof(int));
            table.Columns.Add("Ejer", typeof(string));
            // Two rows let the test check both the count and that row order is kept.
            table.Rows.Add(17, "Kommunen");
            table.Rows.Add(42, "Privat");
            var result = RoundTrip(new DataResult
            {
                DataAction = DataAction.Join,
                DataContent = DataContent.MatrikelID,
                DataSet = dataSet,
                JoinDescription = new JoinDescription
                {
                    JoinType = JoinType.LeftOuterJoin,
                    LeftTableName = "Matrikler",
                    LeftTableFields = new List<string> { "ID" },
                    RightTableName = "Ejendomme",
                    RightTableFields = new List<string> { "MatrikelID" }
                },
                COLUMN_FIELD_DESCRIPTION_NAME = "Ejer"
            });
            var features = RoundTrip(new FeatureDataSet
            {
                Tables = new List<FeatureDataTable> { new FeatureDataTable { Rows = new List<FeatureDataRow>
                {
                    new FeatureDataRow { Geometry = new Geometry { Wkt = "POINT (5 5)" } },
                    new FeatureDataRow { Geometry = new Geometry { Wkt = "LINESTRING (0 0, 10 10)" } }
                } } }
            });
            // A two-element enum array checks that arrays of DataContent keep their order and
            // values.
            var status = RoundTrip(new GISAppStatus
            {
                DataContent = new[] { DataContent.AdresseID, DataContent.LokalPlaner },
                MapWindowCount = 2,
                SelectionMade = true
            });

            // Compares the three scalar fields at once as object arrays, so both the enum values
            // and the string must match.
            Assert.Equal(new object[] { DataAction.Join, DataContent.MatrikelID, "Ejer" },
                new object[] { result.DataAction, result.DataContent, result.COLUMN_FIELD_DESCRIPTION_NAME });
            var rows = result.DataSet.Tables["Ejendomme"].Rows;
            Assert.Equal(2, rows.Count);
            // The second row is checked so that a reordering or a dropped row would fail.
            Assert.Equal(new object[] { 42, "Privat" }, rows[1].ItemArray);
            var join = result.JoinDescription;
            Assert.Equal(new object[] { JoinType.LeftOuterJoin, "Matrikler", "Ejendomme" },
                new object[] { join.JoinType, join.LeftTableName, join.RightTableName });
            // Each field list holds one name, so only its first element is compared.
            Assert.Equal(new[] { "ID", "MatrikelID" }, new[] { join.LeftTableFields[0], join.RightTableFields[0] });
            Assert.Equal(new[] { "POINT (5 5)", "LINESTRING (0 0, 10 10)" },
                features.Tables[0].Rows.ConvertAll(row => row.Geometry.Wkt));
            Assert.Equal(new[] { DataContent.AdresseID, DataContent.LokalPlaner }, status.DataContent);
            Assert.Equal(2, status.MapWindowCount);
            Assert.True(status.SelectionMade);
        }
    }
}
