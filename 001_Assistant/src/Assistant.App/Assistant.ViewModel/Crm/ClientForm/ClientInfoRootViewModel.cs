/*
 * Hosts a three-tab carousel for one client, in the order general info, CRM form and documents, so
 * page index 2 is the documents tab. Prepare hands the same event args to every child and builds
 * the tab titles. Startup differs by platform: Android waits, sets the page, then navigates all
 * children at once, while other platforms set the page directly. Page changes re-run every child's
 * initialize command once children are shown, or on iOS. Closing asks for confirmation while
 * documents hold unsaved changes.
 */
using Assistant.Extensions;
using Assistant.Managers;
using Assistant.Managers.ClientForm;
using Assistant.Managers.Customers;
using Assistant.Resources;
using Assistant.ViewModel.Abstract;
using Assistant.ViewModel.Crm.ClientForm.ContextActions;
using Assistant.ViewModel.Crm.ClientForm.Preview;
using RENRILIO.Commands;
using RENRILIO.Dialog;
using RENRILIO.Extensions;
using RENRILIO.Platform;

namespace Assistant.ViewModel.Crm.ClientForm;

public class ClientInfoRootViewModel :
    CarouselViewModel<ChildViewModel<
            EventArgs.ClientFormEventArgs>,
        EventArgs.ClientFormEventArgs>
{
    private readonly IDeviceInfo _deviceInfo;
    /// <summary>
    /// Set once the Android path has navigated all children; until then, page changes on Android
    /// skip child initialization.
    /// </summary>
    private bool _isAndroidChildrenShowed;
    private int _initialPageIndex;
    private readonly IDialog _dialog;

    public ClientInfoRootViewModel(
        IUserContext userContext,
        IClientFormManager clientFormManager,
        IDialog dialog,
        ICustomersManager customersManager,
        IDeviceInfo deviceInfo,
        IDocumentsCatalogManager documentsCatalogManager)
    {
        _dialog = dialog;
        _deviceInfo = deviceInfo;

        ContextActionsViewModel = new ClientFormContextActionsViewModel(
            dialog);

        // Children get a getter rather than a value, so they read the current PageIndex.
        ClientInfoViewModel = new ClientInfoViewModel(
            customersManager,
            () => PageIndex);

        FormViewModel =
            new ClientFormViewModel(
                dialog,
                userContext,
                clientFormManager,
                () => PageIndex);

        DocumentsViewModel =
            new ClientDocumentsViewModel(
                () => PageIndex,
                ContextActionsViewModel,
                documentsCatalogManager,
                dialog);

        ChildViewModels =
        [
            ClientInfoViewModel,
            FormViewModel,
            DocumentsViewModel,
        ];

        // Enabled only on the documents tab: PageIndex 2 makes IsNotDocumentsTab false, so the
        // predicate yields true.
        OpenContextMenuCommand = new SafeCommand(
            OpenContextMenu,
            () => !IsNotDocumentsTab);
    }

    public ClientInfoViewModel ClientInfoViewModel { get; }

    public ClientFormViewModel FormViewModel { get; }

    public ClientDocumentsViewModel DocumentsViewModel { get; }

    public ISafeCommand OpenContextMenuCommand { get; }

    public ClientFormContextActionsViewModel ContextActionsViewModel { get; }

    public override IList<ChildViewModel<
        EventArgs.ClientFormEventArgs>> ChildViewModels { get; }

    protected RENRILIO.ViewModel.Abstract.IViewModel? FromViewModel { get; private set; }

    public override void Prepare(
        EventArgs.ClientFormEventArgs clientFormEventArgs)
    {
        _initialPageIndex = clientFormEventArgs.InitialIndex;
        FromViewModel = clientFormEventArgs.FromViewModel;
        CarouselTabsTitles = new Dictionary<int, string>();
        var titles = new List<string>
        {
            Strings.GeneralTitle,
            Strings.CrmFormTitle,
            Strings.DocsText,
        };

        // Titles are keyed by child position; the titles list holds three entries, one per child.
        for (var i = 0; i < ChildViewModels?.Count; i++)
        {
            ChildViewModels[i].Prepare(clientFormEventArgs);
            CarouselTabsTitles.Add(i, titles[i]);
        }
    }

    public bool IsNotDocumentsTab => PageIndex != 2;

    protected override Task CloseAsync() => CloseToViewModelAsync();

    protected override async Task InitializeAsync()
    {
        if (_deviceInfo.IsAndroid())
        {
            // Android applies the initial page only after a 100 ms pause, then shows all children.
            await Task.Delay(100);

            PageIndex = _initialPageIndex;
            await ShowInitialChildViewModelsCommand.ExecuteAsync(false);
        }
        else
        {
            // On other platforms an unchanged page runs the base initialization; otherwise only
            // the page is switched and the base initialization is skipped.
            if (PageIndex == _initialPageIndex)
            {
                await base.InitializeAsync();
            }
            else
            {
                PageIndex = _initialPageIndex;
            }
        }
    }

    /// <summary>
    /// No-op because Prepare already prepares each child synchronously.
    /// </summary>
    protected override Task CallPrepareForChildViewModelsAsync() =>
        Task.CompletedTask;

    protected override async Task ShowInitialChildViewModelsAsync()
    {
        // Navigates to all children concurrently; a null list yields an empty array, so WhenAll
        // completes at once.
        await Task.WhenAll(
            ChildViewModels?.Select(
                childModel => NavigationManager.NavigateAsync(childModel))
            ?? []);

        _isAndroidChildrenShowed = true;
        await RaisePropertyChanged(nameof(PageIndex));
    }

    protected override void OnPageIndexChanged()
    {
        base.OnPageIndexChanged();

        RaisePropertyChanged(nameof(IsNotDocumentsTab));
        // Re-evaluates the context menu predicate, which depends on the new page.
        OpenContextMenuCommand.RaiseCanExecuteChanged();

        if (_isAndroidChildrenShowed || _deviceInfo.IsIos())
        {
            ChildViewModels?.ForEach(
                childViewModel => childViewModel.InitializeCommand.Execute(null));
        }
    }

    private async Task CloseToViewModelAsync()
    {
        // Closing is allowed when documents have no unsaved changes, or when the dialog returns
        // false; a true answer keeps the page open.
        var canClose = !DocumentsViewModel.HasChanges || !await _dialog.ShowYesNoAsync(
            Strings.TransportDocumentsSelectCancelTitle,
            Strings.TransportDocumentsSelectCancelBody,
            Strings.AppNoPascalCase,
            Strings.AppYesPascalCase);

        if (!canClose)
        {
            return;
        }

        // Returns to the caller's view model when one was passed in Prepare; otherwise closes only
        // this page.
        if (FromViewModel is not null)
        {
            await NavigationManager.CloseToAsync(FromViewModel);
        }
        else
        {
            await NavigationManager.CloseAsync(this);
        }
    }

    private void OpenContextMenu() =>
        ContextActionsViewModel.CreateContextMenu(null);
}
