/*
 * Base for list item view models that own a CompositeDisposable and release its contents once,
 * when disposed.
 */
using MvvmCross.ViewModels;
using System.Reactive.Disposables;
using RENRILIO.ViewModel.Abstract;

namespace RENRILIO.ViewModel;

public abstract class MvxItemViewModel : MvxNotifyPropertyChanged, IMvxItemViewModel, ICompositeDisposablesOwner
{
    private bool isDisposed;

    public CompositeDisposable Disposables { get; } = new CompositeDisposable();

    protected virtual void Dispose(bool disposing)
    {
        // The flag makes repeat Dispose calls do nothing. A call with disposing false releases
        // nothing but still sets the flag.
        if (isDisposed) return;

        if (disposing)
        {
            Disposables.Dispose();
        }

        isDisposed = true;
    }

    public void Dispose()
    {
        Dispose(true);
    }
}
