using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WFExtended.Twitter
{
    /// <summary>
    /// One hashtag entry, the text without the leading "#".
    /// </summary>
    [DataContract]
    public class Hashtag
    {
        [DataMember(Name = "text")]
        public string Text { get; set; }

        [DataMember(Name = "indices")]
        public List<int> Indices { get; set; }
    }
}
