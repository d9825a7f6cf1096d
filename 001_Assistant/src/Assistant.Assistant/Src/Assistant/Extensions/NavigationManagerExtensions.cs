/*
 * Wraps the navigation manager with MvvmCross presentation hints. The clear-stack overloads pass a
 * one-entry bundle, and the close helpers pop the stack to the root or to a view model type.
 */
using RENRILIO.MVVM.Navigation.Managers;
using RENRILIO.ViewModel.Abstract;
using MvvmCross.Presenters.Hints;
using MvvmCross.ViewModels;

namespace Assistant.Extensions;

public static class NavigationManagerExtensions
{
    public static Task<bool> NavigateWithClearStackAsync<TViewModel>(this INavigationManager navigationManager)
        where TViewModel : IViewModel
    {
        // bool.ToString() yields "True", so the bundle value is that literal string. The same
        // entry is built in all three overloads, so any change to the key must be repeated in
        // each.
        var dictionary = new Dictionary<string, string> { ["ClearBackStackWithNewTask"] = true.ToString() };
        var mvxBundle = new MvxBundle(dictionary);
        return navigationManager.NavigateAsync<TViewModel>(mvxBundle);
    }

    public static Task<bool> NavigateWithClearStackAsync<TViewModel, TParameter>(this INavigationManager navigationManager, TParameter parameter)
        where TViewModel : IViewModel<TParameter>
    {
        var dictionary = new Dictionary<string, string> { ["ClearBackStackWithNewTask"] = true.ToString() };
        var mvxBundle = new MvxBundle(dictionary);
        return navigationManager.NavigateAsync<TViewModel, TParameter>(parameter, mvxBundle);
    }

    public static Task<TResult> NavigateWithClearStackAsync<TViewModel, TParameter, TResult>(this INavigationManager navigationManager, TParameter parameter)
        where TViewModel : IViewModel<TParameter, TResult>
    {
        var dictionary = new Dictionary<string, string> { ["ClearBackStackWithNewTask"] = true.ToString() };
        var mvxBundle = new MvxBundle(dictionary);
        return navigationManager.NavigateAsync<TViewModel, TParameter, TResult>(parameter, mvxBundle);
    }

    /// <summary>
    /// postAction runs only after the pop-to-root hint has been awaited. It is skipped if
    /// ChangePresentationAsync throws.
    /// </summary>
    public static async Task CloseToRootAsync(this INavigationManager navigationManager, Action postAction = null, bool animated = false)
    {
        await navigationManager.ChangePresentationAsync(new MvxPopToRootPresentationHint(animated));
        postAction?.Invoke();
    }

    public static Task CloseToAsync<TViewModel>(this INavigationManager navigationManager, bool animated = false)
        where TViewModel : IMvxViewModel
        => navigationManager.ChangePresentationAsync(new MvxPopPresentationHint(typeof(TViewModel), animated));

    /// <summary>
    /// Uses the runtime type of the instance, so a subclass instance pops to the subclass type. A
    /// null viewModel throws NullReferenceException.
    /// </summary>
    public static Task CloseToAsync(this INavigationManager navigationManager, IViewModel viewModel, bool animated = false)
        => navigationManager.ChangePresentationAsync(new MvxPopPresentationHint(viewModel.GetType(), animated));
}
