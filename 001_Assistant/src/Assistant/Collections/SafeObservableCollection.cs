#nullable enable

using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using RENRILIO.Collections;
using Microsoft.Maui.ApplicationModel;
using MvvmCross.ViewModels;

namespace Assistant.Collections
{
    /// <summary>
    /// Implementation of <see cref="ObservableCollection{T}"/> that is safe to be accessed from non-UI threads.
    /// </summary>
    public class SafeObservableCollection<T> : ExtendedObservableCollection<T>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SafeObservableCollection{T}"/> class.
        /// </summary>
        public SafeObservableCollection()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SafeObservableCollection{T}"/> class.
        /// </summary>
        public SafeObservableCollection(IEnumerable<T> items)
            : base(items)
        {
        }

        /// <summary>
        /// Inserts an item into the collection in a way that is safe for both UI thread and any background thread to access and blocks until complete.
        /// </summary>
        public async ValueTask InsertAsync(int index, T item)
        {
            // When already on the main thread the insert runs inline, so no dispatch is queued.
            // Either way, the work is done before the returned task completes.
            if (MainThread.IsMainThread)
            {
                InsertItem(index, item);
                return;
            }

            // ConfigureAwait(false) is used because nothing after the await needs the caller's
            // context.
            await MainThread.InvokeOnMainThreadAsync(() =>
            {
                InsertItem(index, item);
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Inserts a range of item's into the collection in a way that is safe for both UI thread and any background thread to access and blocks until complete.
        /// </summary>
        public async ValueTask InsertAsync(int index, IEnumerable<T> items)
        {
            if (MainThread.IsMainThread)
            {
                Insert(index, items);
                return;
            }

            await MainThread.InvokeOnMainThreadAsync(() =>
            {
                Insert(index, items);
            }).ConfigureAwait(false);
        }

#pragma warning disable CA1716 // Identifiers should not match keywords
        /// <summary>
        /// This method was added because multiple inserts were causing LV and RV discrepancies.
        /// </summary>
        public virtual void Insert(int index, IEnumerable<T> items)
        {
            // The items go in while events are suppressed, so listeners see no per-item changes.
            // The single Reset below makes them reload the whole list once.
            using (SuppressEvents())
            {
                // Inserting in reverse at one fixed index keeps the given order. For example,
                // inserting A, B, C at index 2 places C first, then B ahead of it, then A, which
                // leaves A, B, C at positions 2 to 4.
                foreach (T item in items.Reverse())
                    InsertItem(index, item);
            }

            // The Reset is raised only after the suppression scope has been disposed. It is raised
            // even when items is empty.
            OnCollectionChanged(new(NotifyCollectionChangedAction.Reset));
        }
#pragma warning restore CA1716 // Identifiers should not match keywords

        /// <summary>
        /// Clears the collection in a way that is safe for both UI thread and any background thread to access and blocks until complete.
        /// </summary>
        public virtual async ValueTask ClearAsync()
        {
            // An empty collection returns at once, so nothing is dispatched and no change event is
            // raised.
            if (Count == 0)
                return;

            if (MainThread.IsMainThread)
            {
                ClearItems();
                return;
            }

            await MainThread.InvokeOnMainThreadAsync(ClearItems).ConfigureAwait(false);
        }

        /// <summary>
        /// Adds a range of items to the collection in a way that is safe for both UI thread and any background thread to access and blocks until complete.
        /// </summary>
        public virtual async ValueTask AddRangeAsync(IEnumerable<T> items)
        {
            if (MainThread.IsMainThread)
            {
                AddRange(items);
                return;
            }

            await MainThread.InvokeOnMainThreadAsync(() =>
            {
                AddRange(items);
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Adds an item to the collection in a way that is safe for both UI thread and any background thread to access and blocks until complete.
        /// </summary>
        public virtual async ValueTask AddAsync(T item)
        {
            if (MainThread.IsMainThread)
            {
                Add(item);
                return;
            }

            await MainThread.InvokeOnMainThreadAsync(() =>
            {
                Add(item);
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Replaces the collection with the specified items in a way that is safe for both UI thread and any background thread to access and blocks until complete.
        /// </summary>
        public virtual async ValueTask ReplaceWithAsync(IEnumerable<T> items)
        {
            if (MainThread.IsMainThread)
            {
                ReplaceWith(items);
                return;
            }

            await MainThread.InvokeOnMainThreadAsync(() =>
            {
                ReplaceWith(items);
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Switch the contents of the Collection, modifying as few elements as possible and blocks until complete.
        /// </summary>
        public virtual async ValueTask SwitchToAsync(IEnumerable<T> items)
        {
            if (MainThread.IsMainThread)
            {
                SwitchTo(items);
                return;
            }

            await MainThread.InvokeOnMainThreadAsync(() =>
            {
                SwitchTo(items);
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Removes the items matching the specified items in a way that is safe for both UI thread and any background thread to access and blocks until complete.
        /// </summary>
        public virtual async ValueTask RemoveAsync(IEnumerable<T> items)
        {
            // The whole removal runs in one main-thread dispatch, not one dispatch per item.
            if (MainThread.IsMainThread)
            {
                RemoveItems(items);
                return;
            }

            await MainThread.InvokeOnMainThreadAsync(() =>
            {
                RemoveItems(items);
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Removes an item from the collection in a way that is safe for both UI thread and any background thread to access and blocks until complete.
        /// </summary>
        public virtual async ValueTask<bool> RemoveAsync(T item)
        {
            if (MainThread.IsMainThread)
            {
                return Remove(item);
            }

            // The bool from Remove is passed back through the dispatch, so callers get the same
            // result from any thread.
            return await MainThread.InvokeOnMainThreadAsync(() =>
            {
                return Remove(item);
            }).ConfigureAwait(false);
        }
    }
}
