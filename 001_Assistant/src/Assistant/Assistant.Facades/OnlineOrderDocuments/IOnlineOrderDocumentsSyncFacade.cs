/*
 * Online orders list with filtered, paged loading and observable, removable items.
 */
using Assistant.Data.Entities.Documents.Online;
using Assistant.Data.Entities.Documents.Online.Filtering;
using Assistant.Facades.Filtering;

namespace Assistant.Facades;

public interface IOnlineOrderDocumentsSyncFacade : IFilterableItemsFacade<OnlineOrderItemEntity, OnlineOrderFilterEntity>
{
}
