using System.Runtime.Serialization;

namespace WFExtended.Twitter {
    /// <summary>
    /// The composition of the search result.
    /// </summary>
    [DataContract]
    public enum SearchResultType {
        /// <summary>
        /// Include both popular and real time results in the response.
        /// </summary>
        [EnumMember]
        Mixed,
        /// <summary>
        /// Return only the most recent results in the response.
        /// </summary>
        [EnumMember]
        Recent,
        /// <summary>
        /// Return only the most popular results in the response.
        /// </summary>
        [EnumMember]
        Popular
    }
}
