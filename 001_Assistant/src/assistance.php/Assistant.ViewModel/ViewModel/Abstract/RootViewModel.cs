/*
 * Root view model returning TResult that subclasses prepare with a TParameter through Prepare.
 */
using RENRILIO.ViewModel.Abstract;

namespace Assistant.ViewModel.Abstract
{
    public abstract class RootViewModel<TParameter, TResult> : RootViewModelWithResult<TResult> 
    {
        public abstract void Prepare(TParameter parameter);
    }
}
