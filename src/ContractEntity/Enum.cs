/*
 * Declares the enums used by the contracts and the service operations. DataAction, DataContent and
 * JoinType number their members from zero in steps of one. FeatureColumnsType is the argument of
 * GetSelectedFeatures and uses the distinct powers of two 1, 2 and 4.
 */
using System.Runtime.Serialization;

namespace DRAREZA.GIS.GisInterfaceIpc.ContractEntity
{
    public enum DataAction
    {
        [EnumMember]
        Marker = 0,
        [EnumMember]
        Join = 1,
        [EnumMember]
        Tematisering = 2,
        [EnumMember]
        Ingen = 3,
    }

    public enum DataContent
    {
        [EnumMember]
        MatrikelID = 0,
        [EnumMember]
        AdresseID = 1,
        [EnumMember]
        BygningID = 2,
        [EnumMember]
        Ejendom = 3,
        [EnumMember]
        LokalPlaner = 4,
        [EnumMember]
        KommunePlanRammer = 5,
        [EnumMember]
        Data = 6,
    }


    /// <summary>
    /// Only this enum carries its own DataContract with the shared schema namespace.
    /// </summary>
    [DataContract(Namespace = "http://www.drareza.dk/GisInterfaceIpc/2014/06/schemas")]
    public enum FeatureColumnsType
    {
        [EnumMember] Attributes = 1,
        [EnumMember] SimpleFeature = 2,
        [EnumMember] GeoType2 = 4,
    }

    public enum JoinType
    {
        [EnumMember]
        InnerJoin = 0,
        [EnumMember]
        OuterJoin = 1,
        [EnumMember]
        LeftOuterJoin = 2,
        [EnumMember]
        RightOuterJoin = 3,
        [EnumMember]
        IngenJoin = 4,
    }
}
