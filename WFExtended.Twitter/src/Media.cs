namespace WFExtended.Twitter
{
    /// <summary>
    /// A file to upload with a tweet: its name and its bytes. Filename may stay null.
    /// </summary>
    public class Media
    {
        public string Filename { get; set; }

        public byte[] Content { get; set; }
    }
}
