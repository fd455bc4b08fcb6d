using System;

namespace WFExtended.Twitter
{
    /// <summary>
    /// Workflow extension read by the Twitter activities when the service answers 429 (rate limit).
    /// The host adds it to WorkflowInvoker.Extensions: with EnableRateLimitAutoRetry the activity
    /// waits RateLimitAutoRetryDelay and calls again, otherwise the RateLimitException goes up.
    /// </summary>
    public class TwitterExtension
    {
        public bool EnableRateLimitAutoRetry { get; set; }

        public TimeSpan RateLimitAutoRetryDelay { get; set; }
    }
}
