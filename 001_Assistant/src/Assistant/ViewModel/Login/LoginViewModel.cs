/*
 * Signs a user in with phone number and password, then runs the post-login access check, an
 * optional onboarding screen and navigation to the tabs root. ProceedAsync maps each failure type
 * to a LoginError stored in PhoneNumberErrorReason, which keeps CanProceed false until the
 * password is edited. Most failures show a dialog, while no-internet and access-denied errors are
 * rethrown. A market change re-runs the login, and forgot-password hands the entered phone number
 * to ForgotPasswordViewModel.
 */
using System;
using System.Threading.Tasks;
using Assistant.Exceptions;
using Assistant.Extensions;
using Assistant.Facades;
using Assistant.Managers;
using Assistant.Messages;
using Assistant.ViewModel.Abstract;
using Assistant.ViewModel.Enums;
using RENRILIO.Authorization.Exceptions;
using RENRILIO.Commands;
using RENRILIO.DeviceServices.Exceptions;
using RENRILIO.Exceptions;
using RENRILIO.Extensions;
using RENRILIO.Platform;
using RENRILIO.Reporting;
using RENRILIO.ViewModel;
using Assistant.Exceptions;

namespace Assistant.ViewModel.Login
{
    public class LoginViewModel : PhoneNumberPageViewModel
    {
        /// <summary>
        /// Description passed to Handle for failures that no more specific catch clause matched.
        /// </summary>
        private const string UnknownExceptionDescriptionText = "unknown exception during login.";

        private readonly IAuthorizationFacade _authorizationFacade;
        private readonly IAppManager _appManager;
        private readonly IDeviceInfo _deviceInfo;
        private string _password;

        public LoginViewModel(IUserContext userContext, IAuthorizationFacade authorizationFacade, RENRILIO.Dialog.IDialog dialog, IAppManager appManager, IDeviceInfo deviceInfo)
            : base(userContext, dialog)
        {
            _authorizationFacade = authorizationFacade;
            _appManager = appManager;
            _deviceInfo = deviceInfo;

            // The subscription is released with Disposables; each market change re-triggers
            // Proceed.
            Messenger.Subscribe<MarketChangedMessage>(OnMarketChanged).DisposeWith(Disposables);

            // The current PhoneNumber is passed as the navigation parameter of the reset page.
            ForgotPasswordCommand = new SafeCommand(() => NavigationManager.NavigateAsync<ForgotPasswordViewModel, string>(PhoneNumber));

            NavigateToAppHelpCommand = new SafeCommand(() => Microsoft.Maui.ApplicationModel.Browser.OpenAsync("https://t.me/helpdesk_example_bot"));
        }

        public ISafeCommand ForgotPasswordCommand { get; }
        public ISafeCommand NavigateToAppHelpCommand { get; }
        public string ForgotYourPasswordTitle => Resources.Strings.ForgotYourPasswordTitle.WrapWithSeparator();
        public string HasProblemsTitle => Resources.Strings.AppHelp.WrapWithSeparator();

        public string Password
        {
            get => _password;
            set
            {
                if (SetProperty(ref _password, value))
                {
                    // Clearing the error reason on a password edit lets CanProceed become true
                    // again after a failed attempt.
                    PhoneNumberErrorReason = null;
                    ((IRaiseCanExecuteChanged) ProceedCommand).RaiseCanExecuteChanged();
                }
            }
        }

        /// <summary>
        /// Catch clauses are tried top to bottom, so the final Exception clause only gets what none
        /// above matched. Finally restores Loaded even when an exception is rethrown.
        /// </summary>
        protected override async Task ProceedAsync()
        {
            RenrilioLogger.Trace<LoginViewModel>();

            ViewModelState = ViewModelState.Loading;

            try
            {
                var phoneNumber = PhoneNumber.ToTrimmedPhoneNumber();
                await _authorizationFacade.LoginAsync<Data.Dtos.ErrorDto>(phoneNumber, _password);
                await OnLoginSucceededAsync();
            }
            catch (AuthorizationException ex)
            {
                ex.Handle();
                PhoneNumberErrorReason = LoginError.Unauthorised;
                await Dialog.ShowAsync(Resources.Strings.ErrorTitle, PhoneNumberErrorText, "Ок");
            }
            catch (SecureStorageException ex)
            {
                ex.Handle();
                // A token that could not be stored still continues through the same post-login
                // path as a success.
                await OnLoginTokenFailedToSaveAsync();
            }
            catch (Newtonsoft.Json.JsonReaderException ex)
            {
                ex.Handle();
                PhoneNumberErrorReason = LoginError.ServerResponseIssue;
                await Dialog.ShowAsync(Resources.Strings.ErrorTitle, PhoneNumberErrorText, "Ок");
            }
            catch (MarketNotSetException ex)
            {
                // Handled without a dialog and without setting an error reason.
                ex.Handle();
            }
            catch (ApiException ex)
            {
                ex.Handle();
                PhoneNumberErrorReason = LoginError.ServerResponseIssue;

                // A status of 500 sets the reason but shows no dialog; any other status shows the
                // error text with the exception message appended.
                if (ex.StatusCode != (int) System.Net.HttpStatusCode.InternalServerError)
                {
                    await Dialog.ShowAsync(Resources.Strings.ErrorTitle, PhoneNumberErrorText + System.Environment.NewLine + ex.Message, "Ок");
                }
            }
            catch (NoInternetException)
            {
                // The reason is recorded before rethrowing, so CanProceed stays false after the
                // exception propagates.
                PhoneNumberErrorReason = LoginError.NoInternetConnection;
                throw;
            }
            catch (UserAccessDeniedException)
            {
                throw;
            }
            catch (Exception ex)
            {
                ex.Handle(UnknownExceptionDescriptionText);
                PhoneNumberErrorReason = LoginError.UnknownException;
                await Dialog.ShowAsync(Resources.Strings.ErrorTitle, PhoneNumberErrorText + System.Environment.NewLine + ex.Message, "Ок");
            }
            finally
            {
                ViewModelState = ViewModelState.Loaded;
            }
        }

        private async Task OnLoginSucceededAsync()
        {
            RenrilioLogger.Trace<LoginViewModel>();

            await ProceedAfterLoginAsync();
        }

        private async Task OnLoginTokenFailedToSaveAsync()
        {
            RenrilioLogger.Trace<LoginViewModel>();

            await ProceedAfterLoginAsync();
        }

        /// <summary>
        /// Order matters: access is checked before onboarding, and the tabs root is opened last. An
        /// access denial here is handled by navigating through the exception and then clearing the
        /// stored user, so it never reaches the rethrowing clause in ProceedAsync.
        /// </summary>
        private async Task ProceedAfterLoginAsync()
        {
            RenrilioLogger.Trace<LoginViewModel>();

            try
            {
                await _authorizationFacade.ProceedAfterLoginAndCheckAccessAsync();

                await LoadOnboardingAsync();

                await NavigationManager.NavigateAsync<TabsRootViewModel>();
            }
            catch (UserAccessDeniedException ex)
            {
                await ex.HandleAndNavigateAsync(NavigationManager);

                await UserContext.ClearCurrentUserAsync();
            }
        }

        /// <summary>
        /// Requires the base phone rule, a non-empty password and no error recorded from the last
        /// attempt.
        /// </summary>
        public override bool CanProceed => base.CanProceed && Password.NotNullNorEmpty() && !PhoneNumberErrorReason.HasValue;

        private void OnMarketChanged(MarketChangedMessage marketChangedMessage)
        {
            RenrilioLogger.Trace<LoginViewModel>(("marketChangedMessage", marketChangedMessage.MarketId.ToString()));

            // The returned task is not awaited, so this handler returns before the login finishes.
            ProceedCommand.ExecuteAsync(false);
        }

        private async Task LoadOnboardingAsync()
        {
            // Onboarding is skipped when the stored passed version equals the app version
            // (ignoring case) or when the app manager turns it off.
            var passedOnboardingVersion = Microsoft.Maui.Storage.Preferences.Get("OnboardingPassedVersionKey", null);

            if (passedOnboardingVersion.NotNullNorEmpty() &&
                string.Equals(passedOnboardingVersion, _deviceInfo.AppVersion, StringComparison.InvariantCultureIgnoreCase))
            {
                return;
            }

            if (_appManager.ShouldDisplayOnboarding is false)
            {
                return;
            }

            // The caller navigates to the tabs root as soon as this method returns, which is why a
            // short wait follows.
            await NavigationManager.NavigateAsync<Onboarding.OnboardingViewModel, bool, bool>(true);

            // Estimated min transition time for navigation done by NavigateAsync.
            await Task.Delay(100);
        }
    }
}
