/*
 * Data contract for the service's configuration values: media limits, reserved path names, the
 * photo size table and shortened link lengths, each bound to its snake_case JSON key.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WFExtended.Twitter
{
    [DataContract]
    public class Configuration
    {
        [DataMember(Name="characters_reserved_per_media")]
        public int CharactersReservedPerMedia {get;set;}

        [DataMember(Name="max_media_per_upload")]
        public int MaxMediaPerUpload { get; set; }

        [DataMember(Name="non_username_paths")]
        public List<string> NonUsernamePaths { get; set; }

        [DataMember(Name="photo_size_limit")]
        public int PhotoSizeLimit { get; set; }

        /// <summary>
        /// Nested object holding the four named photo sizes; it stays null if the key is absent.
        /// </summary>
        [DataMember(Name="photo_sizes")]
        public WFExtended.Twitter.PhotoSizes PhotoSizes { get; set; }

        [DataMember(Name="short_url_length")]
        public int ShortUrlLength { get; set; }

        [DataMember(Name="short_url_length_https")]
        public int ShortUrlLengthHttps { get; set; }
    }
}
