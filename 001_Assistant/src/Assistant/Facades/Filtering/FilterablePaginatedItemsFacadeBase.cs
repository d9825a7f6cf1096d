/*
 * Filtered variant of the paged loader. LoadFilteredDataAsync fetches a page through the subclass,
 * applying the filter, only when the cached Entities do not reach that page. The fetched items are
 * appended, and otherwise the page is sliced from the cache. Either way, the result's paging
 * metadata is copied onto the collection.
 */
using System.Threading.Tasks;
using Assistant.Facades.Observable;
using Assistant.Facades.Removable;
using RENRILIO.Data.Entities;
using RENRILIO.Extensions;

namespace Assistant.Facades.Filtering
{
    public abstract class FilterablePaginatedItemsFacadeBase<TEntity, TFilter> :
        ObservableItemsFacadeBase<TEntity>,
        IFilterableItemsFacade<TEntity, TFilter>
        where TEntity : class
        where TFilter : class
    {
        protected abstract Task<PaginatedDataEntity<TEntity>> GetPaginatedDataEntityAsync(TFilter filter, int page = 0, int limit = 20);

        public async Task<PaginatedDataEntity<TEntity>> LoadFilteredDataAsync(TFilter filter, int page = 0, int limit = 20)
        {
            PaginatedDataEntity<TEntity> paginatedDocumentsEntity;

            var lastExistingEntityIndex = GetLastExistingProductIndex();
            var lastRequestedProductIndex = GetLastRequestedProductIndex(page);

            // Cached items are served without re-applying the filter, so a new filter takes effect
            // only once the cache runs short or is cleared. Fetched items are appended, so the
            // cache follows server order only when pages are requested in sequence.
            if (lastExistingEntityIndex < lastRequestedProductIndex)
            {
                paginatedDocumentsEntity = await GetPaginatedDataEntityAsync(filter, page, limit);
                await Entities.AddRangeAsync(paginatedDocumentsEntity.Items);
            }
            else
            {
                paginatedDocumentsEntity = GetPaginatedDataFromEntities(page, limit);
            }

            UpdateEntitiesCollectionProperties(paginatedDocumentsEntity);

            return paginatedDocumentsEntity;
        }
    }
}
