/*
 * Declares the serializable data contracts that the service operations exchange. Features travel
 * as a name plus an attribute dictionary. Selected geometry is nested as data set, then tables,
 * then rows, then a geometry holding well-known text. DataResult bundles an action, a content
 * kind, a System.Data.DataSet and a join description. Every member is marked IsRequired, so
 * deserializing a message that lacks any of them fails.
 */
using System.Collections.Generic;
using System.Data;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace DRAREZA.GIS.GisInterfaceIpc.ContractEntity
{

    /// <summary>
    /// Describes one feature by its name and a string-to-string attribute map.
    /// </summary>
    [DataContract(Namespace = "http://www.drareza.dk/GisInterfaceIpc/2014/06/schemas")]
    public class Feature
    {
        [DataMember(IsRequired = true)]
        public Dictionary<string, string> AttributeList { get; set; }
        [DataMember(IsRequired = true)]
        public string FeatureName { get; set; }
    }

    /// <summary>
    /// Each level is a plain list: the set holds tables, each table holds rows, and each row holds
    /// one geometry.
    /// </summary>
    [DataContract(Namespace = "http://www.drareza.dk/GisInterfaceIpc/2014/06/schemas")]
    public class FeatureDataSet
    {
        [DataMember(IsRequired = true)]
        public List<FeatureDataTable> Tables { get; set; }
    }

    [DataContract(Namespace = "http://www.drareza.dk/GisInterfaceIpc/2014/06/schemas")]
    public class FeatureDataTable
    {
        [DataMember(IsRequired = true)]
        public List<FeatureDataRow> Rows { get; set; }
    }

   

    [DataContract(Namespace = "http://www.drareza.dk/GisInterfaceIpc/2014/06/schemas")]
    public class FeatureDataRow
    {
        [DataMember(IsRequired = true)]
        public Geometry Geometry { get; set; }
    }


    /// <summary>
    /// The geometry travels only as text, so both sides must parse and produce WKT themselves.
    /// </summary>
    [DataContract(Namespace = "http://www.drareza.dk/GisInterfaceIpc/2014/06/schemas")]
    public class Geometry
    {
        [Description("Well-known-text representation of the geometry object.")]
        [DataMember(IsRequired = true)]
        public string Wkt { get; set; }
    }

    /// <summary>
    /// Bundles a selection's result: what to do with it (DataAction), what kind of data it is
    /// (DataContent), the tabular data, and how to join it.
    /// </summary>
    [DataContract(Namespace = "http://www.drareza.dk/GisInterfaceIpc/2014/06/schemas")]
    public class DataResult
    {
        [DataMember(IsRequired = true)]
        public DataAction DataAction { get; set; }
        [DataMember(IsRequired = true)]
        public DataContent DataContent { get; set; }
        /// <summary>
        /// This is a System.Data.DataSet, which the serializer writes together with its own schema
        /// rather than as a plain contract type.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DataSet DataSet { get; set; }
        [DataMember(IsRequired = true)]
        public JoinDescription JoinDescription { get; set; }
        [DataMember(IsRequired = true)]
        public string COLUMN_FIELD_DESCRIPTION_NAME { get; set; }
    }

    /// <summary>
    /// Names the left and right tables and their field lists for a join. JoinType gives the kind of
    /// join.
    /// </summary>
    [DataContract(Namespace = "http://www.drareza.dk/GisInterfaceIpc/2014/06/schemas")]
    public class JoinDescription
    {
        [DataMember(IsRequired = true)]
        public JoinType JoinType { get; set; }
        [DataMember(IsRequired = true)]
        public List<string> LeftTableFields { get; set; }
        [DataMember(IsRequired = true)]
        public string LeftTableName { get; set; }
        [DataMember(IsRequired = true)]
        public List<string> RightTableFields { get; set; }
        [DataMember(IsRequired = true)]
        public string RightTableName { get; set; }
    }
}
