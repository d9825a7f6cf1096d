/*
 * Immutable pair of TimeSpans, stored exactly as given with no check that From comes before To.
 */
using System;

namespace RENRILIO.Common
{
    public class TimeSpanRange
    {
        public TimeSpanRange(TimeSpan from, TimeSpan to)
        {
            From = from;
            To = to;
        }

        public TimeSpan From { get; }
        public TimeSpan To { get; }
    }
}
