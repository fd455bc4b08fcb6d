using System.Runtime.Serialization;

namespace WFExtended.Twitter
{
    /// <summary>
    /// A category of suggested users; the slug names it in GetSuggestedUserList.
    /// </summary>
    [DataContract]
    public class SuggestedUserCategory
    {
        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "slug")]
        public string Slug { get; set; }

        [DataMember(Name = "size")]
        public int Size { get; set; }
    }
}
