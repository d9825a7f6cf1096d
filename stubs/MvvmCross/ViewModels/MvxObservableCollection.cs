// Stand-in for MvvmCross (MvvmCross.ViewModels): ObservableCollection with range operations and event suppression
// (AddRange raises one Add for its range; the other range operations one Reset).
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using MvvmCross.Base;

namespace MvvmCross.ViewModels
{
    public class MvxObservableCollection<T> : ObservableCollection<T>
    {
        private int suppressionCount;

        public MvxObservableCollection()
        {
        }

        public MvxObservableCollection(IEnumerable<T> items)
            : base(items ?? Enumerable.Empty<T>())
        {
        }

        public bool EventsAreSuppressed => suppressionCount > 0;

        /// <summary>Suppresses change events until the returned token is disposed; then one Reset is raised.</summary>
        public IDisposable SuppressEvents()
        {
            suppressionCount++;
            return new Suppression(this);
        }

        public void AddRange(IEnumerable<T> items)
        {
            if (items == null)
                throw new ArgumentNullException(nameof(items));
            // One Add event for the whole range (its items and where they start), as list views and the app's paged lists read it.
            var added = items.ToList();
            var start = Count;
            suppressionCount++;
            try
            {
                foreach (var item in added)
                    Add(item);
            }
            finally
            {
                suppressionCount--;
            }
            if (added.Count == 0 || EventsAreSuppressed)
                return;
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, added, start));
        }

        public void ReplaceWith(IEnumerable<T> items)
        {
            if (items == null)
                throw new ArgumentNullException(nameof(items));
            var list = items.ToList();
            using (SuppressEvents())
            {
                Clear();
                foreach (var item in list)
                    Add(item);
            }
        }

        /// <summary>Replaces <paramref name="oldSize"/> items from <paramref name="firstIndex"/> with <paramref name="items"/>.</summary>
        public void ReplaceRange(IEnumerable<T> items, int firstIndex, int oldSize)
        {
            if (items == null)
                throw new ArgumentNullException(nameof(items));
            var list = items.ToList();
            using (SuppressEvents())
            {
                var removeCount = Math.Max(0, Math.Min(oldSize, Count - firstIndex));
                for (var i = 0; i < removeCount; i++)
                    RemoveAt(firstIndex);
                var index = Math.Min(firstIndex, Count);
                foreach (var item in list)
                    Insert(index++, item);
            }
        }

        /// <summary>Makes the collection equal to <paramref name="items"/> with the fewest changes.</summary>
        public void SwitchTo(IEnumerable<T> items)
        {
            var list = items.ToList();
            using (SuppressEvents())
            {
                for (var i = Count - 1; i >= 0; i--)
                {
                    if (!list.Contains(this[i]))
                        RemoveAt(i);
                }
                for (var i = 0; i < list.Count; i++)
                {
                    if (i < Count && EqualityComparer<T>.Default.Equals(this[i], list[i]))
                        continue;
                    var existing = IndexOf(list[i]);
                    if (existing > i)
                        Move(existing, i);
                    else
                        Insert(i, list[i]);
                }
                while (Count > list.Count)
                    RemoveAt(Count - 1);
            }
        }

        public void RemoveItems(IEnumerable<T> items)
        {
            using (SuppressEvents())
            {
                foreach (var item in items.ToList())
                    Remove(item);
            }
        }

        public void RemoveRange(int start, int count)
        {
            using (SuppressEvents())
            {
                for (var i = 0; i < count && start < Count; i++)
                    RemoveAt(start);
            }
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (EventsAreSuppressed)
                return;
            MvxMainThread.Run(() => base.OnCollectionChanged(e));
        }

        protected override void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (EventsAreSuppressed)
                return;
            MvxMainThread.Run(() => base.OnPropertyChanged(e));
        }

        private void EndSuppression()
        {
            if (--suppressionCount > 0)
                return;
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        private sealed class Suppression : IDisposable
        {
            private MvxObservableCollection<T>? owner;

            public Suppression(MvxObservableCollection<T> owner) => this.owner = owner;

            public void Dispose()
            {
                owner?.EndSuppression();
                owner = null;
            }
        }
    }
}
