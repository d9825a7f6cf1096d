/*
 * Declares closing with a result; the generic variant adds a read-only typed Result.
 */
using System.Threading.Tasks;

namespace Assistant.ViewModel.Abstract;

public interface IPageViewModelWithResult
{
    Task CloseWithResultAsync();
}

public interface IPageViewModelWithResult<TResult> : IPageViewModelWithResult
{
    TResult Result { get; }
}
