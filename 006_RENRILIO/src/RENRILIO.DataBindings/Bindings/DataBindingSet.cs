/*
 * Groups the DataBinding objects made from one source. BindTo creates a binding for a target and
 * registers it in a composite disposable, so disposing the set disposes all its bindings together.
 */
using System;
using System.Collections;
using System.Reactive.Disposables;

namespace RENRILIO.DataBindings.Bindings
{
    public class DataBindingSet<TSource> : IEnumerable, IDisposable
        where TSource : System.ComponentModel.INotifyPropertyChanged
    {
        private readonly TSource _source;
        private bool _isDisposed;
        private readonly CompositeDisposable _compositeDisposable = new CompositeDisposable();

        public DataBindingSet(TSource source)
        {
            _source = source;
        }

        public DataBinding<TSource, TTarget> BindTo<TTarget>(TTarget target)
        {
            var dataBinding = new DataBinding<TSource, TTarget>(_source, target);
            // Registered before it is returned, so the binding is disposed with the set even if
            // the caller keeps no reference.
            _compositeDisposable.Add(dataBinding);
            return dataBinding;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _compositeDisposable.GetEnumerator();
        }

        public void Dispose()
        {
            // Repeated Dispose calls return here and do nothing.
            if (_isDisposed)
                return;

            _isDisposed = true;

            _compositeDisposable.Dispose();
        }
    }
}
