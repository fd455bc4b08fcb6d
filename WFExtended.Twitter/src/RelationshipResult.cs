using System.Runtime.Serialization;

namespace WFExtended.Twitter
{
    /// <summary>
    /// Answer of the friendship check: everything sits under the "relationship" member.
    /// </summary>
    [DataContract]
    public class RelationshipResult
    {
        [DataMember(Name = "relationship")]
        public WFExtended.Twitter.Relationship Relationship { get; set; }
    }
}
