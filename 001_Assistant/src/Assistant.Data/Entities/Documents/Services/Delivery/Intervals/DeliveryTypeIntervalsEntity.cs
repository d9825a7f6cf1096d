/*
 * Groups the delivery interval records under one delivery type id; CategorySectionEntity carries
 * an array of these groups.
 */
namespace Assistant.Data.Entities.Documents.Services.Delivery.Intervals
{
    public class DeliveryTypeIntervalsEntity
    {
        public DeliveryTypeIntervalsEntity(long deliveryTypeId, DeliveryIntervalEntity[] deliveryIntervals)
        {
            DeliveryTypeId = deliveryTypeId;
            DeliveryIntervals = deliveryIntervals;
        }

        public long DeliveryTypeId { get; }
        public DeliveryIntervalEntity[] DeliveryIntervals { get; }
    }
}
