/*
 * Declares an empty class that has only a parameterless constructor.
 */
using System.Activities;
using System.Timers;
using System.Xaml;

namespace WFExtended
{
    class EntryPoint
    {
        public EntryPoint() { }
    }
}
