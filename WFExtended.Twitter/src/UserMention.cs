/*
 * One mentioned user: screen name, display name, the id both as a number and as a string, and an
 * Indices list of ints kept as sent.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WFExtended.Twitter
{
    [DataContract]
	public class UserMention
	{
        [DataMember(Name="screen_name")]
		public string ScreenName { get; set; }
		
        [DataMember(Name="name")]
        public string Name { get; set; }

        [DataMember(Name = "id")]
        public long ID { get; set; }

        [DataMember(Name = "id_str")]
        public string IDString { get; set; }

        [DataMember(Name = "indices")]
        public List<int> Indices { get; set; }
	}
}
