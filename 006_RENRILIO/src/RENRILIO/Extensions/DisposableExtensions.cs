/*
 * Adds a disposable to a CompositeDisposable and returns that same disposable, so creating and
 * registering it fit in one expression.
 */
using System.Reactive.Disposables;

namespace RENRILIO.Extensions;

public static class DisposableExtensions
{
    public static T DisposeWith<T>(this T disposable, CompositeDisposable disposables)
        where T : IDisposable
    {
        disposables.Add(disposable);
        return disposable;
    }
}
