/*
 * A contract for taking an exception through one OnError callback.
 */
namespace WFExtended.Framework.ServiceModel
{
    using System;

    public interface IServiceErrorObserver
    {
        void OnError(Exception exception);
    }
}
