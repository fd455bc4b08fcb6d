namespace WFExtended.Framework.Scheduling
{
    using System;
    using System.Linq;

    using System.Activities;

    using System.Collections.Concurrent;



    /// <summary>
    /// Generic delegate that returns an <see cref="Exception"/>.
    /// </summary>

    public delegate Exception ExceptionProvider();

    /// <summary>
    /// Represents an object that can record an error.
    /// </summary>

    public delegate void ExceptionHandler(Exception e);
    /// <summary>
    /// Merely refers to the names of the five fields of any cron trigger,
    /// in order from left to right.
    /// </summary>

    [Serializable]
    public enum CrontabFieldKind
    {
        /// <summary>
        /// Declaration order matches the left-to-right order of the five cron fields.
        /// </summary>
        Minute,
        Hour,
        Day,
        Month,
        DayOfWeek
    }

    /// <summary>
    /// Represents a crontab field of a certain kind and holds
    /// the range constraints of that field.
    /// </summary>

    public interface ICrontabField
    {
        /// <summary>
        /// Returns the lowest value allowed by the field.
        /// </summary>
        int GetFirst();
        /// <summary>
        /// Returns the next allowed value at or after start.
        /// </summary>
        int Next(int start);
        /// <summary>
        /// True when the value is allowed by this field.
        /// </summary>
        bool Contains(int value);
    }

    /// <summary>
    /// Represents a single value of a field in a cron trigger.
    /// This single value can be expanded to a range (e.g. 1-5),
    /// contain an interval (e.g. 1-8/2) or strictly one number.
    /// 
    /// A value looks like: [start number | "*"] ["-" end number [ "/" interval number ] ]
    /// </summary>

    public delegate ExceptionProvider CrontabFieldAccumulator(int start, int end, int interval, ExceptionHandler onError);
}
