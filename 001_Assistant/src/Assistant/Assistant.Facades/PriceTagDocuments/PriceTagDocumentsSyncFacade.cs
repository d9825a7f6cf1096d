/*
 * Connects the shared filterable, paginated list base to the price labels manager for price-label
 * documents, and also forwards document creation and state changes to it. Pages come from the
 * manager, new documents are put at the top of Entities, and removal through this facade does
 * nothing.
 */
using System.Threading;
using System.Threading.Tasks;
using Assistant.Collections;
using Assistant.Data.Entities.Documents.Catalog;
using Assistant.Data.Entities.Documents.PriceLabels;
using Assistant.Data.Entities.Documents.Sales;
using Assistant.Facades.Filtering;
using Assistant.ViewModel.Documents.ContextActions;
using Assistant.Managers;
using RENRILIO.Data.Entities;
using PaginatedDataEntity = RENRILIO.Data.Entities.PaginatedDataEntity<Assistant.Data.Entities.Documents.Catalog.DocumentItemEntity<Assistant.ViewModel.Documents.ContextActions.ActionType>>;

namespace Assistant.Facades;

public class PriceLabelDocumentsSyncFacade : FilterablePaginatedItemsFacadeBase<DocumentItemEntity<ActionType>, FilterEntity>, IPriceLabelDocumentsSyncFacade
{
	private readonly IPriceLabelsManager _priceLabelsManager;
	
	public override PaginatedExtendedObservableCollection<DocumentItemEntity<ActionType>> Entities { get; } = new();

	public PriceLabelDocumentsSyncFacade(IPriceLabelsManager priceLabelsManager)
	{
		_priceLabelsManager = priceLabelsManager;
		SubscribeToEvents();
	}

	public async Task<IList<PriceLabelEntity>> CreateDocumentsAsync(IList<MutablePriceTagEntity> entities)
	{
		return await _priceLabelsManager.CreateDocumentsAsync(entities);
	}

	public async Task<DocumentStateEntity<ActionType>> RequestDocumentStateAsync(long documentId, ActionType type)
	{
		// Only the mark-as-deleted and restore actions are handled; any other ActionType throws
		// ArgumentException before the manager is called.
		var documentState = type switch
		{
			ActionType.MarkDocumentAsDeleted =>
				await _priceLabelsManager.MarkDocumentAsDeletedAsync(documentId),
			ActionType.RestoreMarkAsDeletedDocument =>
				await _priceLabelsManager.RestoreMarkAsDeletedDocumentAsync(documentId),
			_ => throw new ArgumentException(nameof(type))
		};

		return documentState;
	}

	public override void Insert(DocumentItemEntity<ActionType> entity)
	{
		// New documents go to the top of the list.
		Entities.Insert(0, entity);
	}
	protected override async Task<PaginatedDataEntity> GetPaginatedDataEntityAsync(FilterEntity filter, int pageIndexToLoad = 0,
		int limit = 20)
	{
		// The manager is called with a page size of 20.
		return await _priceLabelsManager.GetDocumentsAsync(filter, pageIndexToLoad, 20);
	}

	public override Task RemoveItemAsync(long id, CancellationToken cancellationToken, Action onItemRemoved)
	{
		// Completes at once without touching Entities or calling onItemRemoved.
		return Task.CompletedTask;
	}
}
