using System.Reactive.Disposables;

namespace RENRILIO.ViewModel.Abstract
{
    public interface ICompositeDisposablesOwner
    {
        /// <summary>
        /// Disposing it disposes every added item; items added afterwards are disposed at once.
        /// </summary>
        CompositeDisposable Disposables { get; }
    }
}
