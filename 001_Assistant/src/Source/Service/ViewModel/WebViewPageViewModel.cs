/*
 * Backs a web page screen that receives a title, URL and URL parameter through Prepare, and
 * mirrors the page's loading progress in ViewModelState. The view signals through two
 * interactions: a request on PageLoadingInteraction sets Loading, and one on PageLoadedInteraction
 * sets Loaded. Each setter drops the previous weak subscription before subscribing to the new
 * interaction. Both subscriptions are disposed when the view is destroyed while finishing.
 */
using System;
using RENRILIO.ViewModel;
using MvvmCross.ViewModels;
using MvvmCross.WeakSubscription;

namespace Assistant.ViewModel;

public class WebViewPageViewModel : PageViewModel<(string title, string url, string urlParam)>
{
    private IMvxInteraction? _pageLoadingInteraction;
    private IMvxInteraction? _pageLoadedInteraction;

    private IDisposable? _pageLoadingInteractionSubscription;
    private IDisposable? _pageLoadedInteractionSubscription;

    public WebViewPageViewModel()
    {
        // Assigning through the setters rather than the fields creates the initial subscriptions.
        PageLoadingInteraction = new MvxInteraction();
        PageLoadedInteraction = new MvxInteraction();
    }

    public IMvxInteraction PageLoadingInteraction
    {
        get => _pageLoadingInteraction!;
        set
        {
            if (_pageLoadingInteraction is not null)
            {
                DisposeLoadingInteractionSubscription();
            }
            
            _pageLoadingInteraction = value;
            RaisePropertyChanged();

            // The handle is kept so it can be disposed when the interaction is replaced or the
            // view finishes.
            _pageLoadingInteractionSubscription = _pageLoadingInteraction.WeakSubscribe(
                nameof(IMvxInteraction.Requested),
                (_, _) => ViewModelState = ViewModelState.Loading);
        }
    }

    public IMvxInteraction PageLoadedInteraction
    {
        get => _pageLoadedInteraction!;
        set
        {
            if (_pageLoadedInteraction is not null)
            {
                DisposeLoadedInteractionSubscription();
            }
            
            _pageLoadedInteraction = value;
            RaisePropertyChanged();

            _pageLoadedInteractionSubscription = _pageLoadedInteraction.WeakSubscribe(
                nameof(IMvxInteraction.Requested),
                (_, _) => ViewModelState = ViewModelState.Loaded);
        }
    }

    public string? Title { get; private set; }

    public string? Url { get; private set; }
    
    public string? UrlParam { get; private set; }

    public override void Prepare((string title, string url, string urlParam) parameters)
    {
        Title = parameters.title;
        Url = parameters.url;
        UrlParam = parameters.urlParam;
    }

    public override void ViewDestroy(bool viewFinishing = true)
    {
        base.ViewDestroy(viewFinishing);

        // A destroy that is not finishing keeps the subscriptions, so the loading state keeps
        // tracking both interactions.
        if (!viewFinishing)
        {
            return;
        }

        DisposeLoadingInteractionSubscription();
        DisposeLoadedInteractionSubscription();
    }

    private void DisposeLoadingInteractionSubscription()
    {
        // Setting the field to null after disposing makes repeated calls do nothing.
        _pageLoadingInteractionSubscription?.Dispose();
        _pageLoadingInteractionSubscription = null;
    }

    private void DisposeLoadedInteractionSubscription()
    {
        _pageLoadedInteractionSubscription?.Dispose();
        _pageLoadedInteractionSubscription = null;
    }
}
