namespace WFExtended.Twitter
{
    /// <summary>
    /// Marks the activities that call one operation of the Twitter service through a TwitterProxy.
    /// </summary>
    public interface ITwitterOperationActivity
    {
    }
}
