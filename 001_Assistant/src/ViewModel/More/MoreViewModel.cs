/*
 * Builds the "More" page: a list of option rows, a profile card with a barcode, the current market
 * and the app version. The factory's option types become rows, and each row opens its screen when
 * selected. Prepare stores the start type first. InitializeAsync then runs its loaders in order:
 * it syncs the price tag drafts, forces the global notification setting to match the OS
 * permission, builds the list, loads the photo and compares the user's market with the closest
 * one. Messenger and repository subscriptions keep the market name and the draft badge current,
 * and both are disposed with the base Disposables.
 */
using System.Collections.Specialized;
using System.Globalization;
using Assistant.Collections;
using Assistant.Common;
using Assistant.Data.Application.OptionTypes;
using Assistant.Data.Entities.Documents.PriceLabels;
using Assistant.Data.Entities.Notifications.Metadata;
using Assistant.Data.Entities.User;
using Assistant.Data.Enums;
using Assistant.EventArgs;
using Assistant.Exceptions;
using Assistant.Extensions;
using Assistant.Factories.ApplicationElements;
using Assistant.Facades;
using Assistant.Managers;
using Assistant.Managers.Notifications;
using Assistant.Messages;
using Assistant.Repositories;
using Assistant.Resources;
using Assistant.Services;
using Assistant.ViewModel.Crm.ClientForm.Search;
using Assistant.ViewModel.Markets;
using Assistant.ViewModel.More.ContextActions;
using Assistant.ViewModel.More.Language;
using Assistant.ViewModel.PriceTags;
using Assistant.ViewModel.TransportDocuments;
using Assistant.ViewModel.TransportDocuments.Creating;
using Assistant.ViewModel.More.Items;
using RENRILIO.Collections;
using RENRILIO.Commands;
using RENRILIO.DeviceServices.Managers;
using RENRILIO.Dialog;
using RENRILIO.Extensions;
using RENRILIO.Localization.ViewModels;
using RENRILIO.Platform;
using RENRILIO.Reporting;
using RENRILIO.ViewModel;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices.Sensors;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace Assistant.ViewModel.More;
public class MoreViewModel : PageViewModel<ApplicationStartType>
{
    /// <summary>
    /// Passed as the format parameters to the web view page for the Vacancies and AppManual
    /// options.
    /// </summary>
    private const string HideLayoutUrlParam = "hide_layout=Y";

    private readonly IUserContext _userContext;

    private readonly IApplicationElementsFactory _applicationElementsFactory;

    private readonly IMarketManager _marketManager;

    private readonly IOnUiThreadRunner _onUiThreadRunner;

    private readonly IPriceLabelsSyncFacade _priceLabelsSyncFacade;

    private readonly IPriceTagsRepository _priceTagsRepository;

    private readonly IAuthorizationFacade _authorizationFacade;

    private readonly INotificationsManager _notificationsManager;

    private readonly IDialog _dialog;

    /// <summary>
    /// Null until LoadOptionsAsync meets a Profile option for a user with an employee, so
    /// LoadUserPhotoAsync checks it first.
    /// </summary>
    private ProfileItemViewModel _profileItemViewModel;

    /// <summary>
    /// Set only when the option list has a Market entry; OnMarketChanged skips the update while it
    /// is null.
    /// </summary>
    private MarketOptionItemViewModel _marketOptionItemViewModel;

    /// <summary>
    /// Kept so OnPriceTagsCollectionChanged can update its badge; null while the list has no
    /// CreatePriceTag entry.
    /// </summary>
    private OptionItemViewModel _createPriceTagOptionItemViewModel;

    /// <summary>
    /// Null until LoadOptionsAsync runs, which is why CanShowBarcode and the market check use
    /// null-conditional access.
    /// </summary>
    private UserEntity _userEntity;

    /// <summary>
    /// Draft count from the sync in InitializeAsync, used once for the initial CreatePriceTag
    /// badge; later changes come from OnPriceTagsCollectionChanged.
    /// </summary>
    private int _mutablePriceTagsInDraftCount;

    /// <summary>
    /// Written in Prepare, which MvvmCross calls before InitializeAsync; the closest-market check
    /// reads it to skip Push and DeepLink starts.
    /// </summary>
    private ApplicationStartType _applicationStartType;

    private MoreContextActionsViewModel _moreContextActionsViewModel;

    public MoreViewModel(IUserContext userContext, IDeviceInfo deviceInfo, IApplicationElementsFactory applicationElementsFactory, IMarketManager marketManager, IOnUiThreadRunner onUiThreadRunner, IPriceLabelsSyncFacade priceLabelsSyncFacade, IPriceTagsRepository priceTagsRepository, IAuthorizationFacade authorizationFacade, INotificationsManager notificationsManager, IDialog dialog)
    {
        _userContext = userContext;
        _applicationElementsFactory = applicationElementsFactory;
        _marketManager = marketManager;
        _onUiThreadRunner = onUiThreadRunner;
        _priceLabelsSyncFacade = priceLabelsSyncFacade;
        _priceTagsRepository = priceTagsRepository;
        _authorizationFacade = authorizationFacade;
        _notificationsManager = notificationsManager;
        _dialog = dialog;

        // Both subscriptions are tied to base.Disposables, so they end together with the view
        // model.
        this.Messenger.Subscribe<MarketChangedMessage>(OnMarketChanged).DisposeWith(base.Disposables);

        _priceTagsRepository.MutablePriceTagsInDraft
            .SubscribeToEvent(OnPriceTagsCollectionChanged, (service, handler) => service.CollectionChanged += handler, (service, handler) => service.CollectionChanged -= handler)
            .DisposeWith(base.Disposables);

        OptionSelectedCommand = new SafeAsyncCommand<MvxLocalizableItemViewModel>(OptionSelectedAsync);

        ShowFullScreenBarcodeCommand = new SafeAsyncCommand(ShowBarcodeAsync, CanShowBarcode);

        Version = "v. " + deviceInfo.AppVersion;

        // Created here, before InitializeAsync, because LoadOptionsAsync hands it to the profile
        // row.
        _moreContextActionsViewModel = CreateActionsContext();
    }

    public SafeAsyncCommand ShowFullScreenBarcodeCommand { get; }

    public SafeAsyncCommand EditNotificationsSettingsCommand { get; }

    public SafeObservableCollection<MvxLocalizableItemViewModel> OptionsList { get; private set; }

    public ISafeAsyncCommand<MvxLocalizableItemViewModel> OptionSelectedCommand { get; }

    public MoreContextActionsViewModel MoreContextActionsViewModel => _moreContextActionsViewModel;

    public string Version { get; }

    public override void Prepare(ApplicationStartType parameter)
    {
        _applicationStartType = parameter;
    }

    protected override async Task InitializeAsync()
    {
        await base.InitializeAsync();
        // The draft count must be loaded before LoadOptionsAsync, which uses it for the badge.
        // With ConfigureAwait(false), later continuations may not resume on the captured context;
        // the permission request and location lookup go through _onUiThreadRunner.
        _mutablePriceTagsInDraftCount = await _priceLabelsSyncFacade.LoadPriceTagsAsync().ConfigureAwait(continueOnCapturedContext: false);
        await LoadUserNotificationSettings();
        // LoadOptionsAsync sets _userEntity and _profileItemViewModel, which the photo load and
        // the market check that follow both depend on.
        await LoadOptionsAsync();
        await LoadUserPhotoAsync();
        await LoadClosestMarketCheckAsync();
    }

    private async Task LoadClosestMarketCheckAsync()
    {
        // The check runs only when enabled in the user context and the app was not opened from a
        // push or a deep link.
        if (!_userContext.ClosestMarketCheckEnabled || _applicationStartType == ApplicationStartType.Push || _applicationStartType == ApplicationStartType.DeepLink)
        {
            return;
        }

        if (await CheckLocationPermissionAsync())
        {
            try
            {
                // A high-accuracy fix with a 10 second timeout; if no location comes back (null),
                // the check ends quietly.
                GeolocationRequest geoRequest = new(GeolocationAccuracy.High, TimeSpan.FromSeconds(10.0))
                {
                    RequestFullAccuracy = true
                };

                Location? position = await _onUiThreadRunner.RunAsync(() => Geolocation.GetLocationAsync(geoRequest));
                if (position == null)
                {
                    return;
                }

                MarketEntity closestMarketEntity = await _marketManager.GetClosestMarketAsync(position.Longitude, position.Latitude);
                // The ids are compared as nullable values: both null counts as a match, while a
                // missing closest market for a user who has one counts as a mismatch. A mismatch
                // throws MarketNotSetException with the lookup request, the user and the closest
                // market. The catch below handles only GeolocationDisabledException, so this
                // exception leaves InitializeAsync.
                if (_userEntity?.MarketEntity?.Id != closestMarketEntity?.Id)
                {
                    throw new MarketNotSetException(RestResources.Markets.GetClosest(position.Longitude, position.Latitude, AppHelper.GetCurrentLanguage()), _userEntity, closestMarketEntity);
                }
            }
            catch(GeolocationDisabledException geolocationDisabledException)
            {
                geolocationDisabledException.Handle();
            }
        }
    }

    private async Task LoadOptionsAsync()
    {
        _userEntity = await _userContext.GetCurrentUserAsync(ignoreStorageCache: false);
        // The barcode command's availability depends on _userEntity, so the UI is told to re-query
        // it once the user is loaded.
        ShowFullScreenBarcodeCommand.RaiseCanExecuteChanged();
        UserAccessPermissionEntity currentUserPermissions = _userContext.GetCurrentUserPermissions();
        IReadOnlyList<OptionTypeItem> optionTypesElements = _applicationElementsFactory.GetOptionTypesElements();
        // The list is rebuilt on every call and announced with one property change at the end, not
        // per insert.
        OptionsList = new SafeObservableCollection<MvxLocalizableItemViewModel>();
        foreach (OptionTypeItem item in optionTypesElements)
        {
            switch (item.OptionType)
            {
                case OptionType.InfoBanner:
                    {
                        // The default banner text. With warnings present, NoPotamusProfile wins
                        // over NoPortalRole and NoUnitRole. With no warnings, only a user who is
                        // not at work gets the not-at-work text. The banner is always inserted at
                        // index 0, wherever InfoBanner sits in the factory list.
                        string empty = Strings.AutorizedUserNoPortalRolesMessage;
                        if (currentUserPermissions.AccessDataWarnings.IsNotEmpty())
                        {
                            if (currentUserPermissions.AccessDataWarnings.Contains(EmployeeAccessDataWarnings.NoPotamusProfile))
                            {
                                empty = Strings.AutorizedUserNoPotamusProfileMessage;
                            }
                            else if (currentUserPermissions.AccessDataWarnings.Contains(EmployeeAccessDataWarnings.NoPortalRole))
                            {
                                empty = Strings.AutorizedUserNoPortalRolesMessage;
                            }
                            else if (currentUserPermissions.AccessDataWarnings.Contains(EmployeeAccessDataWarnings.NoUnitRole))
                            {
                                empty = Strings.AutorizedUserNoPortalRolesMessage;
                            }

                            OptionsList.Insert(0, new NoRoleItemViewModel(empty, LocalizationFacade));
                        }
                        else
                        {
                            if (!currentUserPermissions.IsAtWork)
                            {
                                empty = Strings.AutorizedUserNotAtWorkMessage;
                            }

                            OptionsList.Insert(0, new NoRoleItemViewModel(empty, LocalizationFacade));
                        }

                        break;
                    }

                case OptionType.Profile:
                    // A user without an employee record gets no profile row, so there is no photo
                    // or barcode card.
                    if (_userEntity?.EmployeeEntity != null)
                    {
                        _profileItemViewModel = new ProfileItemViewModel(LocalizationFacade, _userContext, ShowFullScreenBarcodeCommand, EditNotificationsSettingsCommand, _userEntity.EmployeeEntity, _moreContextActionsViewModel);
                        OptionsList.Add(_profileItemViewModel);
                    }

                    break;

                case OptionType.Market:
                    _marketOptionItemViewModel = new MarketOptionItemViewModel(LocalizationFacade, item, _userEntity?.MarketEntity?.Name);
                    OptionsList.Add(_marketOptionItemViewModel);
                    break;

                case OptionType.Language:
                    {
                        // The subtitle is the current culture's native name with its first letter
                        // capitalised, for example "fr" gives "Français".
                        string subtitle = new CultureInfo(LocalizationFacade.GetCurrentLanguage()).NativeName.CapitalizeFirstChar();

                        GetOrCreateOptionCategory(item).OptionItems.Add(new OptionItemViewModel(LocalizationFacade, item, subtitle));
                        break;
                    }

                case OptionType.TOtp:
                case OptionType.PreferredPriceTags:
                case OptionType.PriceTagsList:
                case OptionType.TransportDocumentsList:
                case OptionType.PreCalculateTransportDocument:
                case OptionType.BuyerProfile:
                case OptionType.AppManual:
                case OptionType.AppHelp:
                case OptionType.Vacancies:
                    // Items are grouped by category. For example, factory order Language(A),
                    // TOtp(B), AppHelp(A) yields category A [Language, AppHelp] followed by
                    // category B [TOtp].
                    GetOrCreateOptionCategory(item).OptionItems.Add(new OptionItemViewModel(LocalizationFacade, item));
                    break;

                case OptionType.CreatePriceTag:
                    // The badge shows the draft count only when positive: 3 gives "3", and 0 gives
                    // no badge.
                    _createPriceTagOptionItemViewModel = new OptionItemViewModel(LocalizationFacade, item, null, _mutablePriceTagsInDraftCount > 0 ? _mutablePriceTagsInDraftCount.ToString() : null);
                    GetOrCreateOptionCategory(item).OptionItems.Add(_createPriceTagOptionItemViewModel);
                    break;

                case OptionType.Separator:
                    OptionsList.Add(new SeparatorItemViewModel(LocalizationFacade));
                    break;

                default:
                    // Any option type not handled above stops list building with an
                    // ArgumentException.
                    throw new ArgumentException("Unknown option menu", "optionItemType");
            }
        }

        await RaisePropertyChanged("OptionsList");
    }

    private async Task LoadUserPhotoAsync()
    {
        if (_profileItemViewModel == null)
        {
            return;
        }

        string currentUserPhotoAsync = await _userContext.GetCurrentUserPhotoAsync();
        _profileItemViewModel.ProfilePhoto = currentUserPhotoAsync;
    }

    private async Task LoadUserNotificationSettings()
    {
        NotificationsSettingsEntity notificationsSettings = await _notificationsManager.GetNotificationsSettingsAsync();
        // The global setting is the first property of the first section with a null or empty
        // label. First throws if no such section or property exists.
        NotificationsPropertyEntity globalSetting = notificationsSettings.Sections
            .First((NotificationsSettingsSectionsEntity section) => string.IsNullOrEmpty(section.Label))
            .Properties.First();

        bool isNotificationsEnabled = await _notificationsManager.CheckStatusAsync() == PermissionStatus.Granted;
        // A stored true stays true only while the OS permission is Granted. For example, stored
        // true with permission Denied becomes false. All properties from every section are then
        // sent back in one update.
        globalSetting.Value = (bool)(globalSetting?.Value ?? false) && isNotificationsEnabled;

        IEnumerable<NotificationsPropertyEntity> allUserNotificationsSettings = notificationsSettings.Sections
            .SelectMany((NotificationsSettingsSectionsEntity section) => section.Properties);

        await _notificationsManager.UpdateNotificationsSettingsAsync(allUserNotificationsSettings.ToArray());
    }

    private async Task OptionSelectedAsync(MvxItemViewModel itemViewModel)
    {
        // Only OptionItemViewModel instances trigger navigation; other items and unlisted option
        // types do nothing.
        if (itemViewModel is OptionItemViewModel optionItemViewModel)
        {
            // The bundle carries the presentation override flag as a string and is passed only to
            // the TOtp navigation.
            MvxBundle bundle = new(new Dictionary<string, string> { { "ShouldOverridePresentationAttribute", optionItemViewModel.ShouldOverridePresentationAttribute.ToString() } });
            switch (optionItemViewModel.OptionType)
            {
                case OptionType.TOtp:
                    await NavigationManager.NavigateAsync<TOtpViewModel>(bundle);
                    break;

                case OptionType.PreferredPriceTags:
                    await NavigationManager.NavigateAsync<SetPreferredPriceTagFormatsViewModel>();
                    break;

                case OptionType.PriceTagsList:
                    await NavigationManager.NavigateAsync<PriceTagsHistoryViewModel>();
                    break;

                case OptionType.CreatePriceTag:
                    await NavigationManager.NavigateAsync<PriceTagsToPrintViewModel>();
                    break;

                case OptionType.TransportDocumentsList:
                    await NavigationManager.NavigateAsync<TransportDocumentsViewModel>();
                    break;

                case OptionType.PreCalculateTransportDocument:
                    await NavigationManager.NavigateAsync<TransportDocumentsPreCalculatingViewModel>();
                    break;

                case OptionType.BuyerProfile:
                    {
                        FindClientFormEventArgs arguments = new(this);
                        await NavigationManager.NavigateAsync<FindClientFormViewModel, FindClientFormEventArgs, bool>(arguments);
                        break;
                    }

                case OptionType.Language:
                    await OnSelectLanguageOptionAsync(optionItemViewModel);
                    break;

                case OptionType.Market:
                    await ChangeSelectedMarketAsync();
                    break;

                case OptionType.Vacancies:
                    // The web view gets the enum description as its title, the page address and
                    // the hide-layout parameter.
                    await NavigationManager.NavigateAsync<WebViewPageViewModel, (string title, string uri, string formatParams)>((OptionType.Vacancies.GetDescription(), "https://retailer.example/ua/info/vakansyy/?hide_layout=Y", HideLayoutUrlParam));
                    break;

                case OptionType.AppManual:
                    await NavigationManager.NavigateAsync<WebViewPageViewModel, (string title, string uri, string formatParams)>((OptionType.AppManual.GetDescription(), "https://mobilesupport.retailer.example", HideLayoutUrlParam));
                    break;

                case OptionType.AppHelp:
                    await Browser.OpenAsync("https://t.me/feedback_example_bot");
                    break;
            }
        }
    }

    private void OnMarketChanged(MarketChangedMessage marketChangedMessage)
    {
        // Only the displayed market name is updated here; _userEntity is refreshed when the market
        // option is selected.
        RenrilioLogger.Trace<MoreViewModel>(("marketChangedMessage", marketChangedMessage.MarketId.ToString()));
        if (_marketOptionItemViewModel != null)
        {
            _marketOptionItemViewModel.Market = marketChangedMessage.MarketName;
        }
    }

    private async Task ChangeSelectedMarketAsync()
    {
        // The user is reloaded first, so the selection screen opens with the market that is
        // current now; the chosen market it returns is not used here.
        _userEntity = await _userContext.GetCurrentUserAsync(ignoreStorageCache: false);
        SelectMarketEventArgs input = new SelectMarketEventArgs(_userEntity, _userEntity.MarketEntity);
        await NavigationManager.NavigateAsync<SelectMarketViewModel, SelectMarketEventArgs, MarketEntity>(input);
    }

    /// <summary>
    /// Handed to the context actions in CreateActionsContext. It logs out and goes to login only
    /// after the user confirms.
    /// </summary>
    private async Task LogOutAsync()
    {
        bool answer = await NavigationManager.NavigateAsync<YesNoConfirmationDialogViewModel, string, bool>(Strings.WantToLogOut);
        if (answer)
        {
            await _authorizationFacade.LogoutAsync();
            await NavigationManager.NavigateAsync<Assistant.ViewModel.Login.LoginViewModel>();
        }
    }

    private async Task OnSelectLanguageOptionAsync(OptionItemViewModel optionItemViewModel)
    {
        string language = await NavigationManager.NavigateAsync<SelectLanguageViewModel, string>();
        // A null or empty result, or the language already shown, leaves the subtitle unchanged and
        // skips the refresh.
        if (language.NotNullNorEmpty() && language != optionItemViewModel.Subtitle)
        {
            optionItemViewModel.Subtitle = language;
            await ChangeSelectedLanguageAsync();
        }
    }

    private async Task ChangeSelectedLanguageAsync()
    {
        // Each top-level row is told to re-localise; the raised properties then make bindings
        // re-read Version and ResourceManager.
        foreach (MvxLocalizableItemViewModel item in OptionsList)
        {
            item.OnLanguageChanged();
        }

        await RaisePropertyChanged("Version");
        await RaisePropertyChanged("ResourceManager");
    }

    private Task ShowBarcodeAsync()
    {
        // Reachable only through the command, whose CanShowBarcode guard ensures the employee and
        // the barcode exist.
        return NavigationManager.NavigateAsync<FullScreenBarcodeViewModel, string>(_userEntity.EmployeeEntity.Barcode);
    }

    private bool CanShowBarcode()
    {
        return _userEntity?.EmployeeEntity != null && _userEntity.EmployeeEntity.Barcode.IsNotEmpty();
    }

    private async Task<bool> CheckLocationPermissionAsync()
    {
        RenrilioLogger.Trace<MoreViewModel>("CheckLocationPermissionAsync");

        try
        {
            PermissionStatus status = await _onUiThreadRunner.RunAsync(async () => await Permissions.RequestAsync<Permissions.LocationWhenInUse>());
            // Limited access counts as permission. Any exception during the request is handled and
            // treated as no permission.
            return status == PermissionStatus.Granted || status == PermissionStatus.Limited;
        }
        catch(Exception exception)
        {
            exception.Handle();
            return false;
        }
    }

    private void OnPriceTagsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        if (_createPriceTagOptionItemViewModel == null)
        {
            return;
        }

        // The badge is recomputed from the repository's current count on every change, ignoring
        // the event details. A count of zero clears it.
        int count = _priceTagsRepository.MutablePriceTagsInDraft.Count;
        _createPriceTagOptionItemViewModel.Accessory = ((count == 0) ? null : count.ToString());
    }

    private OptionCategoryItemViewModel? GetOrCreateOptionCategory(OptionTypeItem optionTypeItem)
    {
        // Returns the first category row matching the item's category. If none exists, a new one
        // is created, appended to the end of the list and wired to OptionSelectedCommand.
        OptionCategoryItemViewModel? optionCategoryItemViewModel = (OptionCategoryItemViewModel?)OptionsList?.OfType<OptionCategoryItemViewModel>().FirstOrDefault((OptionCategoryItemViewModel option) => option.Category == optionTypeItem.Category);
        if (optionCategoryItemViewModel == null)
        {
            optionCategoryItemViewModel = new OptionCategoryItemViewModel(LocalizationFacade, optionTypeItem.Category, OptionSelectedCommand);
            OptionsList?.Add(optionCategoryItemViewModel);
        }

        return optionCategoryItemViewModel;
    }

    private MoreContextActionsViewModel CreateActionsContext()
    {
        // The settings, notification and password actions navigate to their screens, and
        // LogOutAsync is passed as the logout action.
        return new MoreContextActionsViewModel(_dialog, () => NavigationManager.NavigateAsync<SettingsViewModel>(), () => NavigationManager.NavigateAsync<NotificationsSettingsViewModel>(), () => NavigationManager.NavigateAsync<ChangePasswordViewModel>(), LogOutAsync);
    }
}
