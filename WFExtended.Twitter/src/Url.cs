/*
 * Wraps a single link string, read from the JSON key url.
 */
using System;
using System.Runtime.Serialization;

namespace WFExtended.Twitter
{
    [DataContract]
	public class Url
	{
        [DataMember(Name="url")]
		public string Uri { get; set; }
	}
}
