/*
 * Base for unfiltered paged facades. LoadDataAsync serves a page from the cached Entities when
 * they already reach the page's last index. Otherwise it fetches the page through
 * GetPaginatedDataEntityAsync and appends it, then copies the paging metadata onto the collection.
 */
using System;
using System.Threading.Tasks;
using Assistant.Facades.Observable;
using Assistant.Facades.Removable;
using RENRILIO.Data.Entities;
using RENRILIO.Extensions;

namespace Assistant.Facades.Pagination
{
    public abstract class PaginatedItemsFacadeBase<TEntity> :
        ObservableItemsFacadeBase<TEntity>,
        IPaginatedItemsFacade<TEntity>
        where TEntity : class
    {
        protected abstract Task<PaginatedDataEntity<TEntity>> GetPaginatedDataEntityAsync(int page = 0, int limit = 20);
        
        public async Task<PaginatedDataEntity<TEntity>> LoadDataAsync(int page = 0, int limit = 20)
        {
            PaginatedDataEntity<TEntity> paginatedDocumentsEntity;

            var lastExistingEntityIndex = GetLastExistingProductIndex();
            var lastRequestedProductIndex = GetLastRequestedProductIndex(page);
            
            // Example: with 20 cached items the last index is 19, so page 1 (needing index 39) is
            // fetched, while page 0 (needing 19) is sliced locally.
            if(lastExistingEntityIndex < lastRequestedProductIndex)
            {
                paginatedDocumentsEntity = await GetPaginatedDataEntityAsync(page, limit);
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
