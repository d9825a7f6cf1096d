/*
 * Item list backed by a paged observable collection that raises CollectionChanged with paged
 * change data and supports clearing, single inserts and removal; disposable.
 */
using System;
using Assistant.Collections;
using Assistant.EventArgs;
using Assistant.Facades.Removable;

namespace Assistant.Facades.Observable
{
    public interface IObservableItemsFacade<TEntity> : IRemovableItemsFacade, IDisposable
        where TEntity : class
    {
        event EventHandler<PaginatedCollectionChangedEventArgs<TEntity>> CollectionChanged;

        PaginatedExtendedObservableCollection<TEntity> Entities { get; }

        void Clear();

        void Insert(TEntity entity);
    }
}
