using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WFExtended.Twitter
{
    /// <summary>
    /// The trends of the locations asked for; the two dates are kept as the raw strings.
    /// </summary>
    [DataContract]
    public class TrendsResult
    {
        [DataMember(Name = "trends")]
        public List<Trend> Trends { get; set; }

        [DataMember(Name = "as_of")]
        public string AsOf { get; set; }

        [DataMember(Name = "created_at")]
        public string CreatedAt { get; set; }

        [DataMember(Name = "locations")]
        public List<TrendLocation> Locations { get; set; }
    }
}
