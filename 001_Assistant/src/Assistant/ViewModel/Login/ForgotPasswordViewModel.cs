/*
 * Runs a two-step password reset by phone number. The first Proceed requests a reset, stores the
 * returned operation id and switches to the awaiting-SMS state. The second Proceed sends the phone
 * number, operation id and SMS code to confirm the reset, then closes the page once the user
 * acknowledges. _operationId is the shared state that decides which step Proceed takes and which
 * rule CanProceed applies. A one-second timer counts down the resend cooldown, keeps
 * SendNewSmsCommand disabled meanwhile and refreshes the button label on each tick.
 */
using System;
using System.Threading.Tasks;
using System.Timers;
using Assistant.Exceptions.Portal;
using Assistant.Extensions;
using Assistant.Managers;
using Assistant.Managers.Portal;
using Assistant.ViewModel.Abstract;
using RENRILIO.Commands;
using RENRILIO.Exceptions;
using RENRILIO.Extensions;
using RENRILIO.ViewModel;
using RENRILIO.Reporting;
using Timer = System.Timers.Timer;
using Assistant.Exceptions;

namespace Assistant.ViewModel.Login
{
    public class ForgotPasswordViewModel : PhoneNumberPageViewModel
    {
        /// <summary>
        /// Confirmation needs exactly this many characters: the SmsCode setter rejects longer input
        /// and GetCanProceed demands an exact match.
        /// </summary>
        private const int SmsCodeLength = 4;
        /// <summary>
        /// StartTimer converts this cooldown to 180 seconds before another SMS can be requested.
        /// </summary>
        private const int SmsResetDelayMinutes = 3;

        private readonly IPortalManager _portalManager;
        private readonly Timer _smsResendTimer;
        /// <summary>
        /// Empty until RequestPasswordResetAsync succeeds; once set, Proceed confirms instead of
        /// requesting and CanProceed switches to the code-length rule.
        /// </summary>
        private string _operationId;
        private string _smsCode;
        /// <summary>
        /// Seconds left in the resend cooldown; OnSecondPassed decrements it once per tick.
        /// </summary>
        private double _smsResendCooldown;
        private bool _isAwaitingSms;

        public ForgotPasswordViewModel(IUserContext userContext, RENRILIO.Dialog.IDialog dialog,  IPortalManager portalManager)
            : base(userContext, dialog)
        {
            _portalManager = portalManager;

            // Resend shares SendSmsAsync with the first Proceed step and is enabled only while the
            // countdown timer is stopped.
            SendNewSmsCommand = new SafeAsyncCommand(SendSmsAsync, CanSendNewSms);

            // Ticks every second and keeps ticking until OnSecondPassed stops it at zero.
            _smsResendTimer = new Timer
            {
                Interval = TimeSpan.FromSeconds(1).TotalMilliseconds,
                AutoReset = true,
            };

            // The Elapsed handler is attached here and detached when Disposables is disposed, so a
            // disposed page receives no more ticks.
            _smsResendTimer
               .SubscribeToEvent<Timer, ElapsedEventArgs, ElapsedEventHandler>(OnSecondPassed, (service, handler) => service.Elapsed += handler, (service, handler) => service.Elapsed -= handler)
               .DisposeWith(Disposables);

            SendNewSmsTimerStringPresentation = Resources.Strings.AppResendSms;

            NavigateToAppHelpCommand = new SafeCommand(() => Microsoft.Maui.ApplicationModel.Browser.OpenAsync("https://t.me/helpdesk_example_bot"));
            NavigateToPortalBotCommand = new SafeCommand(() => Microsoft.Maui.ApplicationModel.Browser.OpenAsync("https://t.me/service_example_bot", Microsoft.Maui.ApplicationModel.BrowserLaunchMode.External));
        }

        public ISafeCommand NavigateToAppHelpCommand { get; }
        public ISafeCommand NavigateToPortalBotCommand { get; }

        public string SmsCode
        {
            get => _smsCode;

            set
            {
                // Input longer than the code is dropped, and a change notification for the
                // unchanged value makes the bound view re-read it: typing a fifth digit after 1234
                // leaves 1234.
                if (value.Length > SmsCodeLength)
                {
                    RaisePropertyChanged();
                    return;
                }

                // ProceedCommand is re-evaluated only on a real change, because once an operation
                // id exists it needs exactly four characters.
                if (SetProperty(ref _smsCode, value))
                {
                    ((IRaiseCanExecuteChanged) ProceedCommand).RaiseCanExecuteChanged();
                }
            }
        }

        public string SendNewSmsTimerStringPresentation { get; set; }

        public string TooltipString => IsAwaitingSms
            ? Resources.Strings.AppRestorePasswordSmsInfo
            : Resources.Strings.AppRestorePasswordPhoneInfo;

        public string TitleString => IsAwaitingSms
            ? Resources.Strings.AppPasswordResetConfirm
            : Resources.Strings.AppPasswordReset;

        public string ActionName => IsAwaitingSms
            ? Resources.Strings.OnlineOrdersConfirmString
            : Resources.Strings.AppProceed;

        public string PortalBotLinkText => Resources.Strings.AppPortalBotMessage;

        public string HasProblemsTitle => Resources.Strings.AppHelp.WrapWithSeparator();

        public bool IsAwaitingSms {
            get => _isAwaitingSms;
            set
            {
                // The tooltip, title and action text are computed from this flag, so each is
                // re-announced when the flag flips.
                if (SetProperty(ref _isAwaitingSms, value))
                {
                    RaisePropertyChanged(nameof(TooltipString));
                    RaisePropertyChanged(nameof(TitleString));
                    RaisePropertyChanged(nameof(ActionName));
                }
            }
        }

        public ISafeAsyncCommand SendNewSmsCommand { get; }

        public override bool CanProceed => GetCanProceed();

        /// <summary>
        /// Runs one of two steps chosen by _operationId: confirm with the SMS code, or request the
        /// SMS. Errors are collected in errorMessage and shown after finally has cleared the
        /// loading state.
        /// </summary>
        protected override async Task ProceedAsync()
        {
            var errorMessage = string.Empty;

            ViewModelState = ViewModelState.Loading;

            try
            {
                if (_operationId.NotNullNorEmpty())
                {
                    await _portalManager.ConfirmPasswordResetAsync(PhoneNumber, _operationId, SmsCode);

                    // The page closes only when the dialog result is true.
                    var confirmMessageResult = await Dialog.ShowAsync(Resources.Strings.OperationSuccessfulTitle, Resources.Strings.PasswordResetWaitingForSmsMessage, "Ок");

                    if (confirmMessageResult)
                    {
                        await NavigationManager.CloseAsync(this);
                    }
                }
                else
                {
                    // SendSmsAsync catches its own errors, so a failed first request leaves
                    // _operationId unset and the next Proceed retries the request.
                    await SendSmsAsync();
                    await RaisePropertyChanged(nameof(IsAwaitingSms));
                    ((IRaiseCanExecuteChanged) ProceedCommand).RaiseCanExecuteChanged();
                }
            }
            catch (PasswordResetUserBannedException ex)
            {
                ex.Handle();
                errorMessage = ex.Message;
                await Dialog.ShowAsync(Resources.Strings.ErrorTitle, errorMessage, "Ок");
                // Waits 750 ms after the dialog before closing the page.
                await Task.Delay(3 * 250);
                await CloseAsync();
            }
            catch (IncorrectVerificationCodeException ex)
            {
                ex.Handle();
                errorMessage = ex.Message;
            }
            catch (Exception ex)
            {
                ex.Handle();
                errorMessage = ex.Message;
            }
            finally
            {
                ViewModelState = ViewModelState.Loaded;

                if (errorMessage.NotNullNorEmpty())
                {
                    await Dialog.ShowAsync(Resources.Strings.ErrorTitle, errorMessage, "Ок");
                }
            }
        }

        /// <summary>
        /// The base page's rule applies before an SMS is requested; afterwards only the code length
        /// counts, so 3 characters gives false and 4 gives true.
        /// </summary>
        private bool GetCanProceed()
        {
            if (_operationId.NotNullNorEmpty())
            {
                return SmsCode?.Length == SmsCodeLength;
            }

            return base.CanProceed;
        }

        /// <summary>
        /// Returns false while the cooldown runs. It is true before any SMS is sent, because a new
        /// timer starts disabled.
        /// </summary>
        private bool CanSendNewSms() => _smsResendTimer?.Enabled == false;

        /// <summary>
        /// Requests a reset for PhoneNumber, stores the operation id, enters the awaiting state and
        /// starts the cooldown. Banned-user and not-found errors are shown in a dialog; any other
        /// error is only passed to Handle.
        /// </summary>
        private async Task SendSmsAsync()
        {
            ViewModelState = ViewModelState.Loading;

            try
            {
                _operationId = (await _portalManager.RequestPasswordResetAsync(PhoneNumber)).OperationId;

                IsAwaitingSms = true;

                // The cooldown starts only after a successful request, so a failed one leaves
                // resend available.
                StartTimer();

                ((IRaiseCanExecuteChanged) SendNewSmsCommand).RaiseCanExecuteChanged();

                await RaisePropertyChanged(nameof(TooltipString));
                await RaisePropertyChanged(nameof(TitleString));
                await RaisePropertyChanged(nameof(ActionName));
            }
            catch (PasswordResetUserBannedException ex)
            {
                ex.Handle();
                await Dialog.ShowAsync(Resources.Strings.ErrorTitle, ex.Message, "Ок");
            }
            catch (ApiResourceNotFoundException ex)
            {
                ex.Handle();
                await Dialog.ShowAsync(Resources.Strings.ErrorTitle, ex.Message, "Ок");
            }
            catch (Exception ex)
            {
                ex.Handle();
            }
            finally
            {
                ViewModelState = ViewModelState.Loaded;
            }
        }

        private void StartTimer()
        {
            // Resets to 180 seconds on every send, so each resend restarts the full countdown.
            _smsResendCooldown = TimeSpan.FromMinutes(SmsResetDelayMinutes).TotalSeconds;
            _smsResendTimer?.Start();
        }

        private void OnSecondPassed(object state, ElapsedEventArgs elapsedEventArgs)
        {
            // The first tick after a start shows 02:59. The tick that reaches 0 restores the plain
            // label, stops the timer and re-enables resend.
            _smsResendCooldown--;
            SendNewSmsTimerStringPresentation = $"{Resources.Strings.AppResendSms} ({FormatTime(_smsResendCooldown)})";
            if (_smsResendCooldown == 0)
            {
                SendNewSmsTimerStringPresentation = Resources.Strings.AppResendSms;
                _smsResendTimer?.Stop();
                ((IRaiseCanExecuteChanged) SendNewSmsCommand).RaiseCanExecuteChanged();
            }

            RaisePropertyChanged(nameof(SendNewSmsTimerStringPresentation));
        }

        private static string FormatTime(double seconds)
        {
            var span = TimeSpan.FromSeconds(seconds);
            // Custom TimeSpan formats require literal characters such as the colon to be escaped;
            // 179 seconds gives 02:59.
            return $"{span:mm\\:ss}";
        }
    }
}
