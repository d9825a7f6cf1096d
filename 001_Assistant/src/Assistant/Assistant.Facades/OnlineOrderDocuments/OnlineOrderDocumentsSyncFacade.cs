/*
 * Connects the shared filterable, paginated list base to the online orders manager: pages are
 * fetched from the manager and inserted entities go into Entities, which is created before
 * SubscribeToEvents runs.
 */
using System.Threading;
using System.Threading.Tasks;
using Assistant.Collections;
using Assistant.Data.Entities.Documents.Online;
using Assistant.Data.Entities.Documents.Online.Filtering;
using Assistant.Facades.Filtering;
using Assistant.ViewModel.Documents.ContextActions;
using Assistant.Managers.OnlineOrders;
using RENRILIO.Data.Entities;

namespace Assistant.Facades;

public class OnlineOrderDocumentsSyncFacade : FilterablePaginatedItemsFacadeBase<OnlineOrderItemEntity, OnlineOrderFilterEntity>, IOnlineOrderDocumentsSyncFacade
{
	private readonly IOnlineOrdersManager _onlineOrdersManager;
	
	public override PaginatedExtendedObservableCollection<OnlineOrderItemEntity> Entities { get; }

	public OnlineOrderDocumentsSyncFacade(IOnlineOrdersManager onlineOrdersManager)
	{
		_onlineOrdersManager = onlineOrdersManager;
		Entities = new PaginatedExtendedObservableCollection<OnlineOrderItemEntity>();
		SubscribeToEvents();
	}
	
	public override void Insert(OnlineOrderItemEntity entity)
	{
		// Appends at the end of the list, unlike price-label documents, which go to the top.
		Entities.Add(entity);
	}

	protected override async Task<PaginatedDataEntity<OnlineOrderItemEntity>> GetPaginatedDataEntityAsync(OnlineOrderFilterEntity filter, int page = 0,
		int limit = 20)
	{
		// Passes filter, page and limit straight to the manager.
		return await _onlineOrdersManager.GetDocumentsAsync(filter, page, limit);
	}

	public override Task RemoveItemAsync(long id, CancellationToken cancellationToken, Action onItemRemoved)
	{
		// Completes at once without touching Entities or calling onItemRemoved.
		return Task.CompletedTask;
	}
}
