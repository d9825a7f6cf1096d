/*
 * Hosts the app's root tabs and keeps the selected tab index in step with navigation messages. The
 * tab list is built and navigated only when ShowInitialViewModelsCommand runs; until then
 * _rootTabs is null and ChangeSelectedTabMessage requests are ignored. Prepare sets the starting
 * tab from the navigation parameter. A market change that has a previous market reruns the
 * post-login access check and rebuilds this root page on a cleared stack. A language change is
 * forwarded to the view through LanguageChangedInteraction.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Assistant.Data.Application.Tabs;
using Assistant.Data.Domain;
using Assistant.Extensions;
using Assistant.Factories.ApplicationElements;
using Assistant.Facades;
using Assistant.Messages;
using RENRILIO.Commands;
using RENRILIO.Extensions;
using RENRILIO.Localization.Messages;
using RENRILIO.Localization.ViewModels;
using RENRILIO.Reporting;
using MvvmCross.ViewModels;

namespace Assistant.ViewModel;

public class TabsRootViewModel
    : LanguageChangedAwareViewModel, RENRILIO.ViewModel.Abstract.IViewModel<RootViewModelLoadedParameter>
{
    private readonly IApplicationElementsFactory _applicationElementsFactory;
    private readonly IAuthorizationFacade _authorizationFacade;

    private int _selectedTabIndex;
    private IReadOnlyList<RootTabItem>? _rootTabs;

    public TabsRootViewModel(
        IApplicationElementsFactory applicationElementsFactory,
        IAuthorizationFacade authorizationFacade)
    {
        _applicationElementsFactory = applicationElementsFactory;
        _authorizationFacade = authorizationFacade;

        // Both subscriptions are tied to Disposables, so they end when this view model's
        // disposables are disposed.
        Messenger
            .Subscribe<ChangeSelectedTabMessage>(ChangeSelectedTab)
            .DisposeWith(Disposables);

        Messenger
            .Subscribe<MarketChangedMessage>(OnMarketChanged)
            .DisposeWith(Disposables);

        ShowInitialViewModelsCommand = new SafeAsyncCommand(ShowInitialViewModelsAsync);

        LanguageChangedInteraction = new MvxInteraction();

        SelectedTabIndex = 0;
    }

    /// <summary>
    /// Kept apart from SelectedTabIndex, which later changes as tabs are switched.
    /// </summary>
    public int InitialTabIndex { get; private set; }

    public int SelectedTabIndex
    {
        get => _selectedTabIndex;
        set => SetProperty(ref _selectedTabIndex, value);
    }

    public MvxInteraction LanguageChangedInteraction { get; }

    public ISafeAsyncCommand ShowInitialViewModelsCommand { get; }

    public void Prepare(RootViewModelLoadedParameter parameter)
    {
        InitialTabIndex = parameter.InitialTabIndex;
        SelectedTabIndex = parameter.InitialTabIndex;
    }

    protected override void OnLanguageChanged(LanguageChangedMessage languageChangedMessage)
    {
        base.OnLanguageChanged(languageChangedMessage);

        LanguageChangedInteraction.Raise();
    }

    private async Task ShowInitialViewModelsAsync()
    {
        _rootTabs = _applicationElementsFactory.GetRootTabElements();

        await _applicationElementsFactory.NavigateOnTabsAsync(_rootTabs);

        // Raised again after the tabs are attached, so the view applies the index set earlier in
        // Prepare or the constructor.
        await RaisePropertyChanged(nameof(SelectedTabIndex));
    }

    private void ChangeSelectedTab(ChangeSelectedTabMessage parameter)
    {
        // Tabs are matched by kind, and the matched tab's own Index is applied. An unknown kind
        // leaves both the selection and the callback untouched.
        var navigateToTab = _rootTabs?.FirstOrDefault(tab => tab.Kind == parameter.Tab);

        if (navigateToTab is null)
        {
            return;
        }

        SelectedTabIndex = navigateToTab.Index;
        parameter.OnTabSelected?.Invoke();
    }

    private async void OnMarketChanged(MarketChangedMessage marketChangedMessage)
    {
        RenrilioLogger.Trace<TabsRootViewModel>(("marketChangedMessage", marketChangedMessage.MarketId.ToString()));

        // The first market assignment has no previous id and triggers nothing; only a switch from
        // an earlier market reloads the root.
        if (marketChangedMessage.PreviousMarketId.HasValue)
        {
            try
            {
                await _authorizationFacade.ProceedAfterLoginAndCheckAccessAsync();
                await NavigationManager.NavigateWithClearStackAsync<TabsRootViewModel, RootViewModelLoadedParameter>(new RootViewModelLoadedParameter());
            }
            catch (System.Exception exception)
            {
                // Failures are passed to the Handle extension instead of escaping the async void
                // handler.
                exception.Handle();
            }
        }
    }
}
