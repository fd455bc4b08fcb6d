/*
 * Lists the channel kinds a proxy can ask for, each marked so that data contract serialization
 * includes it.
 */
namespace WFExtended.Framework.ServiceModel
{
    using System.Runtime.Serialization;
    
    [DataContract]
    public enum ChannelType
    {
        [EnumMember]
        Standard,
        [EnumMember]
        Duplex,
        [EnumMember]
        Web,
        [EnumMember]
        WSTrust
    }
}
