/*
 * Price label documents list, filtered by FilterEntity, that creates label documents from mutable
 * price tags and requests a document's state for a given action type.
 */
using Assistant.Data.Entities.Documents.Catalog;
using Assistant.Data.Entities.Documents.PriceLabels;
using Assistant.Data.Entities.Documents.Sales;
using Assistant.Facades.Filtering;
using Assistant.ViewModel.Documents.ContextActions;

namespace Assistant.Facades;

public interface IPriceLabelDocumentsSyncFacade : IFilterableItemsFacade<DocumentItemEntity<ActionType>, FilterEntity>
{
	Task<IList<PriceLabelEntity>> CreateDocumentsAsync(IList<MutablePriceTagEntity> entities);

	Task<DocumentStateEntity<ActionType>> RequestDocumentStateAsync(long documentId, ActionType type);
}
