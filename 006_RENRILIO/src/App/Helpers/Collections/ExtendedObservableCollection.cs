/*
 * An MvvmCross observable collection that also reports whether it holds any items. After every
 * collection change it lets through, it raises IsEmpty and IsNotEmpty, so bindings to emptiness
 * refresh along with the contents.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using RENRILIO.Extensions;
using MvvmCross.ViewModels;

namespace RENRILIO.Collections
{
    public class ExtendedObservableCollection<T> : MvxObservableCollection<T>
    {
        public ExtendedObservableCollection()
        {
        }

        public ExtendedObservableCollection(IEnumerable<T> items) : base(items)
        {
        }

        public bool IsEmpty => Count == 0;
        public bool IsNotEmpty => !IsEmpty;

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            // While the base reports events as suppressed, neither the collection event nor the
            // two property notifications fire.
            if (EventsAreSuppressed)
                return;

            base.OnCollectionChanged(e);
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(IsEmpty)));
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(IsNotEmpty)));
        }
    }
}
