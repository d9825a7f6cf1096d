/*
 * Shows why access was denied and offers one action per reason. For a missing account it logs out
 * and opens login; for an outdated app it opens the store page in an external browser.
 */
using CheckAccess = Assistant.Data.Enums.CheckAccess;
using Assistant.Data.Enums;
using Assistant.Resources;
using Assistant.Services;
using Assistant.ViewModel.Login;
using RENRILIO.Authorization.Managers;
using RENRILIO.Commands;
using RENRILIO.IoC.Abstract;
using RENRILIO.ViewModel;
using RENRILIO.ViewModel.Dialog;
using Microsoft.Maui.ApplicationModel;

namespace Assistant.ViewModel.Denied;

public class AccessDeniedViewModel :
    PageViewModel<CheckAccess.Reason>, IDialogViewModel
{
    private readonly IPlatformService _platformService;

    private CheckAccess.Reason _reason;

    public AccessDeniedViewModel(
        IPlatformService platformService)
    {
        _platformService = platformService;

        RepeatCommand = new SafeAsyncCommand(RepeatAsync);
    }

    public ISafeAsyncCommand RepeatCommand { get; }

    public CheckAccess.Reason Reason
    {
        get => _reason;
        set
        {
            // ReasonText is computed from _reason, so its change is raised alongside.
            SetProperty(ref _reason, value);
            RaisePropertyChanged(nameof(ReasonText));
        }
    }

    public string ReasonText =>
        _reason switch
        {
            CheckAccess.Reason.PotamusAccountAbsence => Strings.PotamusAccountAbsenceDescriptionText,
            CheckAccess.Reason.AppVersionOutDate => Strings.AppVersionOutDateText,
        };

    public string RepeatActionText => _reason switch
    {
        CheckAccess.Reason.PotamusAccountAbsence => Strings.RepeatTitle,
        CheckAccess.Reason.AppVersionOutDate => Strings.UpdateAppTitle,
    };

    /// <summary>
    /// Routes through the Reason setter so both change notices fire.
    /// </summary>
    public override void Prepare(CheckAccess.Reason reason) =>
        Reason = reason;

    private async Task RepeatAsync()
    {
        // Closed first, so the follow-up navigation or browser launch starts from the underlying
        // page.
        await NavigationManager.CloseAsync(this);

        switch (Reason)
        {
            case CheckAccess.Reason.PotamusAccountAbsence:

                // Resolved from the container at call time rather than injected.
                var loginManager = BaseCompositionRoot.Container.Resolve<
                    ILoginManager>();

                // When no one is logged in, nothing beyond closing happens.
                if (loginManager.IsLoggedIn)
                {
                    await loginManager.LogoutAsync();

                    await NavigationManager.NavigateAsync<LoginViewModel>();
                }

                break;

            case CheckAccess.Reason.AppVersionOutDate:

                await Browser.OpenAsync(
                    _platformService.StoreLink,
                    BrowserLaunchMode.External);

                break;
        }
    }
}
