/*
 * One direct message as read from JSON: its text, its entities, and both parties given three ways,
 * as a full User object, a numeric id and a screen name. The message id comes both as a long and
 * as a string, and CreatedAt stays a raw string, so any date parsing is left to the caller.
 */
using System.Runtime.Serialization;

namespace WFExtended.Twitter
{
    [DataContract]
	public class DirectMessage
	{
        [DataMember(Name = "created_at")]
        public string CreatedAt { get; set; }
        
        [DataMember(Name = "entities")]
        public WFExtended.Twitter.Entities Entities { get; set; }

        [DataMember(Name = "id")]
        public long ID { get; set; }

        [DataMember(Name = "id_str")]
        public string IDString { get; set; }

        [DataMember(Name = "recipient")]
        public WFExtended.Twitter.User Recipient { get; set; }

        [DataMember(Name = "recipient_id")]
        public long RecipientID { get; set; }

        [DataMember(Name = "recipient_screen_name")]
        public string RecipientScreenName { get; set; }

        [DataMember(Name = "sender")]
        public WFExtended.Twitter.User Sender { get; set; }

        [DataMember(Name = "sender_id")]
        public long SenderId { get; set; }

        [DataMember(Name = "sender_screen_name")]
        public string SenderScreenName { get; set; }

        [DataMember(Name = "text")]
        public string Text { get; set; }

    }
}
