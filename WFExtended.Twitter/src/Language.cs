/*
 * One language entry read from JSON: display name, language code and a status string kept as raw
 * text.
 */
using System.Runtime.Serialization;

namespace WFExtended.Twitter
{
    [DataContract]
    public class Language
    {
        [DataMember(Name="name")]
        public string Name { get; set; }

        [DataMember(Name="code")]
        public string Code { get; set; }

        [DataMember(Name="status")]
        public string Status { get; set; }
    }
}
