/*
 * Immutable delivery type and schedule: type id and name, an optional date and time window, two
 * service flags, a comment and an open-date flag.
 */
using System;

namespace Assistant.Data.Entities.Documents.Services
{
    public class DeliveryDateTypeEntity
    {
        public DeliveryDateTypeEntity(long typeId,
            string typeName,
            DateTimeOffset? date,
            DateTimeOffset? deliveryTimeFrom,
            DateTimeOffset? deliveryTimeTo,
            bool manipulator,
            bool otherActionsWithTheGoods,
            string comment,
            bool isOpenDate)
        {
            TypeID = typeId;
            TypeName = typeName;
            Date = date;
            DeliveryTimeFrom = deliveryTimeFrom;
            DeliveryTimeTo = deliveryTimeTo;
            Manipulator = manipulator;
            OtherActionsWithTheGoods = otherActionsWithTheGoods;
            Comment = comment;
            IsOpenDate = isOpenDate;
        }

        public long TypeID { get; }

        public string TypeName { get; }

        /// <summary>
        /// Date, DeliveryTimeFrom and DeliveryTimeTo are each nullable and stored as given; nothing
        /// checks that From precedes To or that either falls on Date.
        /// </summary>
        public DateTimeOffset? Date { get; }

        public DateTimeOffset? DeliveryTimeFrom { get; }

        public DateTimeOffset? DeliveryTimeTo { get; }

        public bool Manipulator { get; }

        public bool OtherActionsWithTheGoods { get; }

        public string Comment { get; }
        
        public bool IsOpenDate { get; }
    }
}
