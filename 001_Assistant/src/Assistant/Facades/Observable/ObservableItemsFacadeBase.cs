/*
 * Base for facades that expose a paged observable collection. It re-raises the collection's change
 * notifications as its own CollectionChanged event, which carries the collection. It also supplies
 * the index arithmetic, cache slicing and metadata updates used by the paged loaders. Subclasses
 * provide Entities and call SubscribeToEvents once it is non-null. Dispose detaches that same
 * handler.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Assistant.Collections;
using Assistant.EventArgs;
using Assistant.Facades.Removable;
using RENRILIO.Data.Entities;
using RENRILIO.Extensions;

namespace Assistant.Facades.Observable
{
    public abstract class ObservableItemsFacadeBase<TEntity> :
        IObservableItemsFacade<TEntity>
        where TEntity : class
    {
        public event EventHandler<PaginatedCollectionChangedEventArgs<TEntity>> CollectionChanged;

        public abstract PaginatedExtendedObservableCollection<TEntity> Entities { get; }

        public void Dispose()
        {
            // Removes one subscription; if SubscribeToEvents had run twice, one handler would stay
            // attached.
            Entities.CollectionChanged -= OnCollectionChanged;
        }

        public void Clear()
        {
            Entities.Clear();
        }

        public abstract void Insert(TEntity entity);

        public virtual async Task RemoveAllItemsAsync()
        {
            Clear();
        }

        public abstract Task RemoveItemAsync(long id, CancellationToken cancellationToken, Action onItemRemoved);

        protected void SubscribeToEvents()
        {
            Entities.CollectionChanged += OnCollectionChanged;
        }

        /// <summary>
        /// Gives -1 for an empty collection. A first load of page 0 with an unknown total needs
        /// index 19, so it always fetches.
        /// </summary>
        protected int GetLastExistingProductIndex()
        {
            return Entities.Count - 1;
        }

        /// <summary>
        /// Last index of the requested page at a fixed page size of 20, capped at TotalCount - 1.
        /// Page 2 gives 59, or 44 when TotalCount is 45. While TotalCount is null the lifted
        /// comparison is false, so 59 stays.
        /// </summary>
        protected int GetLastRequestedProductIndex(int page)
        {
            var lastRequestedProductIndex = (page + 1) * 20 - 1;
            if (lastRequestedProductIndex > Entities.TotalCount - 1)
                lastRequestedProductIndex = Entities.TotalCount.Value - 1;

            return lastRequestedProductIndex;
        }

        protected void UpdateEntitiesCollectionProperties(PaginatedDataEntity<TEntity> paginatedDocumentsEntity)
        {
            Entities.TotalCount = paginatedDocumentsEntity.TotalCount;
            Entities.HasNextPage = paginatedDocumentsEntity.HasNextPage;
            Entities.CurrentPageIndex = paginatedDocumentsEntity.PageIndex;
        }

        /// <summary>
        /// Copies the collection with ToList and lets ToPaginatedData cut out the page, passing the
        /// known TotalCount along.
        /// </summary>
        protected PaginatedDataEntity<TEntity> GetPaginatedDataFromEntities(int page, int limit)
        {
            return Entities.ToList().ToPaginatedData(page, limit, Entities.TotalCount);
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            CollectionChanged?.Invoke(this, new PaginatedCollectionChangedEventArgs<TEntity>(Entities, e));
        }
    }
}
