/*
 * Keeps the scan-history collection held by the products repository in step with the scan history
 * store, in pages of 20. New scans are inserted at the top, replacing any older entry with the
 * same product id and barcode. The loaded list is trimmed so it does not grow past what the total
 * count allows. Single removals are delayed by an undo window and can be restored at their
 * original index. When more items exist than are loaded, the affected page is fetched again to
 * fill the gap.
 */
using RENRILIO.Data.Entities;
using Assistant.Collections;
using Assistant.Data.Entities.Assortment.ScanHistories;
using Assistant.Managers;
using Assistant.Repositories;
using Assistant.Database.RealmImpl;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Assistant.Common;
using Realms;
using Assistant.Facades.Pagination;
using System.Collections;
using Assistant.Facades.Observable;
using Assistant.Facades.Removable;

namespace Assistant.Facades
{
    public class ScanHistoryFacade : PaginatedItemsFacadeBase<HistoryProductEntity>, IScanHistoryFacade
    {
        private readonly IProductsRepository _productsRepository;
        private readonly IScanHistoryManager _scanHistoryManager;

        public ScanHistoryFacade(
            IProductsRepository productsRepository,
            IScanHistoryManager scanHistoryManager)
        {
            _productsRepository = productsRepository;
            _scanHistoryManager = scanHistoryManager;

            SubscribeToEvents();
        }

        public override void Insert(HistoryProductEntity historyProductEntity)
        {
            // The existing entry is looked up before the insert, so the entry found is the older
            // one and not the new scan.
            var existingHistoryProductEntity = _productsRepository.ProductsInHistory.FirstOrDefault(p => p.Product.ProductId == historyProductEntity.Product.ProductId &&
                                                     p.Product.BarCode == historyProductEntity.Product.BarCode);

            _productsRepository.ProductsInHistory.Insert(0, historyProductEntity);

            // A new product beyond the first 20 loaded items raises TotalCount. If TotalCount then
            // exceeds the loaded count, the last item is dropped so the loaded pages are not
            // over-filled.
            if (existingHistoryProductEntity is null && _productsRepository.ProductsInHistory.Count > 20)
            {
                _productsRepository.ProductsInHistory.TotalCount++;
                if (_productsRepository.ProductsInHistory.TotalCount > _productsRepository.ProductsInHistory.Count)
                {
                    RemoveItemFromRepository(_productsRepository.ProductsInHistory.Last().HistoryId);
                }
            }
            else if (existingHistoryProductEntity is not null)
            {
                // A repeat scan of the same product and barcode removes the older history entry,
                // leaving only the new one at the top.
                RemoveItemFromRepository(existingHistoryProductEntity.HistoryId);
            }

            _productsRepository.ProductsInHistory.HasNextPage = true;
        }

        public override PaginatedExtendedObservableCollection<HistoryProductEntity> Entities => _productsRepository.ProductsInHistory;

        /// <summary>
        /// Pages are fetched directly from the scan history manager, with the same page size of 20
        /// used elsewhere in this facade.
        /// </summary>
        protected override async Task<PaginatedDataEntity<HistoryProductEntity>> GetPaginatedDataEntityAsync(int page = 0, int limit = 20)
        {
            return await _scanHistoryManager.GetScanHistoryAsync(page, limit);
        }

        public override async Task RemoveAllItemsAsync()
        {
            await base.RemoveAllItemsAsync();

            await _scanHistoryManager.RemoveAllProductsFromHistoryAsync();
        }

        public override async Task RemoveItemAsync(long itemHistoryId, CancellationToken cancellationToken, Action onItemRemoved)
        {
            // The item is removed from the visible list at once, and its index and value are kept
            // so an undo can restore it.
            var (itemToDeleteIndex, itemToDelete) = RemoveItemFromRepository(itemHistoryId);

            try
            {
                await Task.Delay(Constants.UndoAnimationDuration, cancellationToken);
            }
            finally
            {
                // On cancellation, Task.Delay throws. This block puts the item back at its old
                // index, and the exception then continues to the caller.
                if (cancellationToken.IsCancellationRequested)
                {
                    _productsRepository.ProductsInHistory.Insert(itemToDeleteIndex, itemToDelete);
                }
                else
                {
                    await _scanHistoryManager.RemoveProductFromHistoryAsync(itemHistoryId);

                    _productsRepository.ProductsInHistory.TotalCount--;
                    if (_productsRepository.ProductsInHistory.Count < _productsRepository.ProductsInHistory.TotalCount)
                    {
                        // Because the division is done on integers, the Ceiling has no effect
                        // here. For example, index 45 gives page 2 and index 19 gives page 0.
                        var page = itemToDeleteIndex == 0 ? 0 : (int)Math.Ceiling((decimal)(itemToDeleteIndex / 20));

                        await ReplacePageFromItemWasRemovedAsync(page);
                    }
                    // The callback runs only after a completed removal, never after an undo.
                    onItemRemoved.Invoke();
                }
            }
        }

        public async Task RemoveItemsAsync(IEnumerable<long> historyIds)
        {
            // Only items already loaded are removed locally. The manager is still given every id,
            // including ids that are not loaded.
            var itemsToRemove = _productsRepository.ProductsInHistory.Where(item => historyIds.Any(id => id == item.HistoryId)).ToList();

            await _productsRepository.ProductsInHistory.RemoveAsync(itemsToRemove);

            await _scanHistoryManager.RemoveItemsAsync(historyIds);
        }

        #region Private methods

        private async Task ReplacePageFromItemWasRemovedAsync(int page)
        {
            // The server total replaces the local count. The fetched items are passed to
            // ReplaceRange together with the start offset page × 20 (page 2 gives 40) and the
            // current loaded count.
            var paginatedEntityToAddOnPage = await _scanHistoryManager.GetScanHistoryAsync(page, 20);

            _productsRepository.ProductsInHistory.TotalCount = paginatedEntityToAddOnPage.TotalCount;
            _productsRepository.ProductsInHistory.ReplaceRange(paginatedEntityToAddOnPage.Items, page * 20, _productsRepository.ProductsInHistory.Count);
        }

        /// <summary>
        /// The id must be present in the loaded collection, because the index is passed to RemoveAt
        /// without being checked.
        /// </summary>
        private Tuple<int, HistoryProductEntity> RemoveItemFromRepository(long itemHistoryId)
        {
            var itemToDelete = _productsRepository.ProductsInHistory.FirstOrDefault(e => e.HistoryId == itemHistoryId);

            var itemToDeleteIndex = _productsRepository.ProductsInHistory.IndexOf(itemToDelete);

            _productsRepository.ProductsInHistory.RemoveAt(itemToDeleteIndex);

            return new Tuple<int, HistoryProductEntity>(itemToDeleteIndex, itemToDelete);
        }

        #endregion
    }
}
