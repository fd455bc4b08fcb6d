using System.Runtime.Serialization;

namespace WFExtended.Twitter
{
    /// <summary>
    /// A suggested user as listed by a suggestion category's members, each with the latest tweet in
    /// Status.
    /// </summary>
    [DataContract]
    public class UserWithStatus : User
    {
    }
}
