/*
 * Immutable online-order status for a services document: a state id and name, an order number, two
 * optional dates and a loaded flag.
 */
using System;

namespace Assistant.Data.Entities.Documents.Services
{
    public class ServicesOnlineEntity
    {
        public ServicesOnlineEntity(long stateId, 
            string stateName,
            string orderNumber,
            DateTimeOffset? moveToOnlineStoreDate,
            DateTimeOffset? deliveryToBuyerDate,
            bool loadedToOnline)
        {
            StateId = stateId;
            StateName = stateName;
            OrderNumber = orderNumber;
            MoveToOnlineStoreDate = moveToOnlineStoreDate;
            DeliveryToBuyerDate = deliveryToBuyerDate;
            LoadedToOnline = loadedToOnline;
        }

        public long StateId { get; }
        
        public string StateName { get; }

        public string OrderNumber { get; }

        /// <summary>
        /// Both dates are DateTimeOffset? and may be null independently of LoadedToOnline; nothing
        /// here links them.
        /// </summary>
        public DateTimeOffset? MoveToOnlineStoreDate { get; }

        public DateTimeOffset? DeliveryToBuyerDate { get; }
        
        public bool LoadedToOnline { get; }
    }
}
