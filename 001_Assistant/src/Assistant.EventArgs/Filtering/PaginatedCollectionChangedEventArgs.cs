/*
 * Pairs a collection with the standard change notification that describes what changed in it, so a
 * handler gets both the current entities and the change details.
 */
using System.Collections.Specialized;
using Assistant.Collections;

namespace Assistant.EventArgs
{
    public class PaginatedCollectionChangedEventArgs<TEntity>
    {
        public PaginatedCollectionChangedEventArgs(SafeObservableCollection<TEntity> entities, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            Entities = entities;
            NotifyCollectionChangedEventArgs = notifyCollectionChangedEventArgs;
        }

        public SafeObservableCollection<TEntity> Entities { get; }

        public NotifyCollectionChangedEventArgs NotifyCollectionChangedEventArgs { get; }
    }
}
