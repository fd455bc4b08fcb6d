using System.Runtime.Serialization;

namespace WFExtended.Twitter
{
    /// <summary>
    /// The relationship seen from each side: Source is the first user, Target the second.
    /// </summary>
    [DataContract]
    public class Relationship
    {
        [DataMember(Name = "source")]
        public WFExtended.Twitter.RelationshipUser Source { get; set; }

        [DataMember(Name = "target")]
        public WFExtended.Twitter.RelationshipUser Target { get; set; }
    }
}
