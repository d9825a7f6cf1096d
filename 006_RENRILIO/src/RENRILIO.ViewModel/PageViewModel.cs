/*
 * Adds an abstract, typed Prepare step to the page view model bases. One form is for pages that
 * take only a parameter, and the other is for pages that also produce a TResult.
 */
using RENRILIO.ViewModel.Abstract;

namespace RENRILIO.ViewModel;

public abstract class PageViewModel<TParameter> : PageViewModel, IViewModel<TParameter>
{
    public abstract void Prepare(TParameter parameter);
}

public abstract class PageViewModel<TParameter, TResult> : PageViewModelWithResult<TResult>, IViewModel<TParameter, TResult>
{
    public abstract void Prepare(TParameter parameter);
}
