/*
 * Immutable delivery slot for one date, holding a range and an optional time step that may be
 * null.
 */
using System;

namespace Assistant.Data.Entities.Documents.Services.Delivery.Intervals
{
    public class DeliveryIntervalEntity
    {
        public DeliveryIntervalEntity(DateTimeOffset date, DateTimeOffsetRange range, TimeSpan? timeStep)
        {
            Date = date;
            Range = range;
            TimeStep = timeStep;
        }

        public DateTimeOffset Date { get; }
        public DateTimeOffsetRange Range { get; }
        public TimeSpan? TimeStep { get; }
        
    }
}
