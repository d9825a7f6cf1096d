/*
 * Online order with its goods list and a second quick action. The second action comes alongside
 * the primary one from IOnlineOrderItem.
 */
using System.Collections.Generic;
using Assistant.Data.Enums.OnlineOrders;

namespace Assistant.Data.Entities.Documents.Online.Details;

public interface IOnlineOrderDetailsItem : IOnlineOrderItem, IDocumentItemEntity<OnlineOrderRequestQuickActions>
{
    IList<OnlineOrderGoodEntity> Items { get; }

    OnlineOrderRequestQuickActions SecondaryAction { get; }
}
