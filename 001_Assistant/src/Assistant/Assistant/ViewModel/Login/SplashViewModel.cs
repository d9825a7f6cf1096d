/*
 * Startup screen that decides where the app goes first. InitializeAsync deletes a leftover
 * database file, makes sure the REST client is ready, checks the app version, opens the local
 * Realm database and tries a silent login. On success it runs the post-login access check, may
 * show onboarding, and then opens the tab root or a push or deep-link target named in the launch
 * hint. On failure it opens the login page. Exceptions are handled by type: some lead to
 * navigation, some to logout and the login page, and some to a message followed by quitting the
 * app. A market change message triggers ReloadCommand.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Assistant.Database.RealmImpl;
using Assistant.Exceptions;
using Assistant.Extensions;
using Assistant.Facades;
using Assistant.Handlers.DeepLinks;
using Assistant.Managers;
using Assistant.Managers.Notifications;
using Assistant.Messages;
using RENRILIO.Database;
using RENRILIO.DeviceServices.Managers;
using RENRILIO.Dialog;
using RENRILIO.Exceptions;
using RENRILIO.Extensions;
using RENRILIO.Platform;
using RENRILIO.Reporting;
using RENRILIO.ViewModel;
using Assistant.Services;

namespace Assistant.ViewModel.Login
{
    public class SplashViewModel : PageViewModel<object>
    {
        private readonly IAuthorizationFacade _authorizationFacade;
        private readonly IDialog _dialog;
        private readonly IPlatformService _platformService;
        private readonly IDatabaseContext<SafeRealmAsyncConnection> _databaseContext;
        private readonly IDeepLinksHandler _deepLinksHandler;
        private readonly INotificationsManager _notificationsManager;
        private readonly IOnUiThreadRunner _onUiThreadRunner;
        private readonly IAppManager _appManager;
        private readonly IDeviceInfo _deviceInfo;

        /// <summary>
        /// Set by Prepare. It is null for a normal start; otherwise NavigateToRootAsync reads it as
        /// a string dictionary, and any non-null hint also skips onboarding.
        /// </summary>
        private object _launchHint;

        public SplashViewModel(
            IAuthorizationFacade authorizationFacade,
            IDatabaseContext<SafeRealmAsyncConnection> databaseContext,
            IDialog dialog,
            IPlatformService platformService,
            IDeepLinksHandler deepLinksHandler,
            INotificationsManager notificationsManager,
            IOnUiThreadRunner onUiThreadRunner,
            IAppManager appManager,
            IDeviceInfo deviceInfo)
        {
            _authorizationFacade = authorizationFacade;
            _dialog = dialog;
            _platformService = platformService;
            _databaseContext = databaseContext;
            _deepLinksHandler = deepLinksHandler;
            _notificationsManager = notificationsManager;
            _onUiThreadRunner = onUiThreadRunner;
            _appManager = appManager;
            _deviceInfo = deviceInfo;
            
            // The subscription is added to Disposables, so it ends when those are disposed.
            Messenger.Subscribe<MarketChangedMessage>(OnMarketChanged)
                .DisposeWith(Disposables);
        }

        public override void Prepare(object launchHint)
            => _launchHint = launchHint;

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();
            // This runs before the try block, so a failure while deleting the file is not caught
            // by the handlers below.
            DeleteOldSqliteDbFileIfAny();

            try
            {
                await _authorizationFacade.EnsureRestClientInitializedAsync();

                // An unsupported version stops initialization here, before the database is opened
                // or a login is tried.
                if (!await CheckIsAppVersionSupportedAsync())
                    return;

                await _databaseContext.InitializeAsync("assistant.realm", null, 3);
                // Silent login runs only after the database has been opened on the line above.
                var isLoggedInSilently = await _authorizationFacade.LoginSilentlyAsync();
                await ProceedAfterSilentLoginAsync(isLoggedInSilently);
            }
            catch (UserAccessDeniedException e)
            {
                await e.HandleAndNavigateAsync(NavigationManager);
            }
            catch (MarketNotSetException e)
            {
                // A missing market is only handled, with no navigation. The MarketChangedMessage
                // subscription then triggers a reload when a market is reported.
                e.Handle();
            }
            catch (UnauthorizedException)
            {
                // Rethrown to the caller, with no dialog and no navigation.
                throw;
            }
            catch (ApiException exception)
            {
                exception.Handle();
                // API errors log the user out and return to the login page instead of quitting.
                await ShowErrorAndNavigateToLoginAsync(Resources.Strings.ErrorTitle, exception.Message);
            }
            catch (HttpRequestException e)
            {
                e.Handle();
                // With no connection at startup, the app shows a message and then quits instead of
                // offering the login page.
                await _dialog.ShowAsync(Resources.Strings.ErrorTitle, Resources.Strings.NoInternetConnectionText);
                _platformService.Quit();
            }
            catch (AggregateException e)
            {
                e.Handle();
                // Shows the message of the first inner exception when there is one, and otherwise
                // the aggregate's own message.
                await ShowErrorAndNavigateToLoginAsync(Resources.Strings.ErrorTitle, e.InnerException?.Message ?? e.Message);
            }
            catch (NoInternetException)
            {
                // Unlike the other cases, this exception is not passed to Handle before the
                // message and quit.
                await _dialog.ShowAsync(Resources.Strings.ErrorTitle, Resources.Strings.NoInternetConnectionText);
                _platformService.Quit();
            }
            catch (Exception ex)
            {
                ex.Handle();
                // IsPoorInternetConnection is inherited; it picks between the poor-connection text
                // and the generic error text.
                var errorMessageText = IsPoorInternetConnection ? Resources.Strings.PoorInternetConnectionText : Resources.Strings.UnknownExceptionErrorText;
                await _dialog.ShowAsync(Resources.Strings.ErrorTitle, errorMessageText);
                _platformService.Quit();
            }
        }

        private Task<bool> CheckIsAppVersionSupportedAsync()
            => _appManager.CheckIsVersionSupportedAsync();

        private async Task ProceedAfterSilentLoginAsync(bool isLoggedInSilently)
        {
            // A successful silent login still has to pass the access check in ProceedAsync;
            // otherwise the user goes to the login page.
            if (isLoggedInSilently)
            {
                await ProceedAsync();
                return;
            }

            await NavigationManager.NavigateAsync<LoginViewModel>();
        }
        
        private async Task ShowErrorAndNavigateToLoginAsync(string errorTitle, string errorMessage)
        {
            await _dialog.ShowAsync(errorTitle, errorMessage);
            // Waits briefly after the dialog closes, before logout and navigation.
            await Task.Delay(100);

            try
            {
                // Logout runs on the UI thread. If it fails, the error is only handled, and the
                // finally block still opens the login page.
                await _onUiThreadRunner.RunAsync(() => _authorizationFacade.LogoutAsync());
            }
            catch (Exception e)
            {
                e.Handle();
            }
            finally
            {
                await NavigationManager.NavigateAsync<LoginViewModel>();
            }
        }
        
        private void OnMarketChanged(MarketChangedMessage marketChangedMessage)
        {
            RenrilioLogger.Trace<SplashViewModel>((nameof(marketChangedMessage), marketChangedMessage.MarketId.ToString()));
            // The returned task is not awaited, so the handler returns while the reload is still
            // running.
            ReloadCommand.ExecuteAsync();
        }

        private async Task ProceedAsync()
        {
            var isProceedSucceeded = await _authorizationFacade.ProceedAfterLoginAndCheckAccessAsync();

            // Onboarding is awaited before root navigation, so when it is shown it opens before
            // the root screen.
            if (isProceedSucceeded)
            {
                await LoadOnboardingAsync(_launchHint);
                await NavigateToRootAsync(_launchHint);
            }
            else
                await NavigationManager.NavigateAsync<LoginViewModel>();
        }

        private async Task NavigateToRootAsync(object launchHint)
        {
            // With no hint, the app goes straight to the tab root.
            if (launchHint == null)
            {
                await NavigationManager.NavigateAsync<TabsRootViewModel>();

                return;
            }

            // Any non-null hint must be a Dictionary<string, string>; a hint of another type
            // throws InvalidCastException here.
            var launchDict = (Dictionary<string, string>)launchHint;

            // Push is checked first. If the notifications manager handles the data, navigation
            // ends here; if not, the deep-link key is tried next, and the tab root is the
            // fallback. A hint with both keys tries push first.
            if (launchDict.ContainsKey("LaunchFromPush"))
            {
                var hasHandlePushData = await _notificationsManager.HandleNotificationAsync(launchDict, true);

                if (hasHandlePushData)
                    return;
            }

            if (launchDict.ContainsKey("LaunchFromDeepLink"))
            {
                // A hint with LaunchFromDeepLink must also contain NormalizedUrlToNavigate, or the
                // indexer throws KeyNotFoundException.
                var legacyUrlToNavigate = launchDict["NormalizedUrlToNavigate"];
                var isHandled = await _deepLinksHandler.HandleAsync(legacyUrlToNavigate, true);

                if (isHandled)
                    return;
            }

            await NavigationManager.NavigateAsync<TabsRootViewModel>();
        }

        private static void DeleteOldSqliteDbFileIfAny()
        {
            // Looks for assistant.db in the MyDocuments folder and deletes it if found; the
            // database the app opens is the separate assistant.realm.
            var dbPath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments), "assistant.db");

            if (System.IO.File.Exists(dbPath))
                System.IO.File.Delete(dbPath);
        }

        private async Task LoadOnboardingAsync(object launchHint)
        {
            // Get returns null when the key has never been stored; the value is compared with the
            // current app version below.
            var versionWhereOnboardingPassed = Microsoft.Maui.Storage.Preferences.Get("OnboardingPassedVersionKey", null);

            // Because && binds tighter than ||, onboarding is skipped when any hint is present, or
            // when the stored value is non-empty and equals AppVersion ignoring case. For example,
            // a stored 2.1 against an AppVersion of 2.1 skips it, while a missing value goes on to
            // the next check.
            if (launchHint != null || versionWhereOnboardingPassed.NotNullNorEmpty() && string.Equals(versionWhereOnboardingPassed, _deviceInfo.AppVersion, StringComparison.InvariantCultureIgnoreCase))
                return;

            // Even when the stored version differs, the app manager can still turn onboarding off.
            if (!_appManager.ShouldDisplayOnboarding)
                return;

            // Opens onboarding with true as its parameter; the type arguments declare a bool
            // parameter and a bool result.
            await NavigationManager.NavigateAsync<Onboarding.OnboardingViewModel, bool, bool>(true);
            await Task.Delay(100); // to make the OS animate navigation  
        }
    }
}
