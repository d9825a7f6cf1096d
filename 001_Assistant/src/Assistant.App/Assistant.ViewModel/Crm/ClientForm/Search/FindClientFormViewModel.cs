/*
 * Looks up a client form by the entered phone number for the current user and routes on the
 * answer. A missing form leads to a notice, to the edit page in create mode, or to closing,
 * depending on CanAdd and the user's choice. A found form opens the client info carousel on its
 * form tab. Lookup errors are shown in a dialog, and the loading state is reset whatever happens.
 * CloseCompletionSource reports to whoever awaits this page: true on close, cancelled when the
 * view is destroyed first.
 */
using Assistant.EventArgs;
using Assistant.Exceptions;
using Assistant.Managers;
using Assistant.Managers.ClientForm;
using Assistant.Resources;
using Assistant.ViewModel.Abstract;
using Assistant.ViewModel.Crm.ClientForm.Editing;
using RENRILIO.Dialog;
using RENRILIO.Exceptions;
using RENRILIO.Extensions;
using RENRILIO.ViewModel.Abstract;

namespace Assistant.ViewModel.Crm.ClientForm.Search;

public class FindClientFormViewModel :
    PhoneNumberPageViewModel,
    IViewModel<
        FindClientFormEventArgs,
        bool>
{
    private readonly IClientFormManager _clientFormManager;
    /// <summary>
    /// Captured once at construction; a null id makes ProceedAsync do nothing but toggle the
    /// loading state.
    /// </summary>
    private readonly long? _employeeId;
    private IViewModel? _fromViewModel;

    public FindClientFormViewModel(
        IClientFormManager clientFormManager,
        IUserContext userContext,
        IDialog dialog) :
        base(userContext, dialog)
    {
        _employeeId = userContext.UserId;
        _clientFormManager = clientFormManager;

        CloseCompletionSource = new TaskCompletionSource<bool>();
    }

    public TaskCompletionSource<bool> CloseCompletionSource { get; }

    public override void ViewDestroy(bool viewFinishing = true)
    {
        // Only a finishing view with a still pending source cancels it, so a result already set by
        // CloseAsync is kept.
        if (viewFinishing &&
            CloseCompletionSource is
            {
                Task:
                {
                    IsCompleted: false,
                    IsFaulted: false,
                },
            })
        {
            CloseCompletionSource.TrySetCanceled();
        }

        base.ViewDestroy(viewFinishing);
    }

    public void Prepare(FindClientFormEventArgs parameter)
    {
        // Forwards the phone number to the base overload only when one was supplied.
        if (parameter.PhoneNumber is not null)
        {
            Prepare(parameter.PhoneNumber);
        }

        _fromViewModel = parameter.FromViewModel;
    }

    protected override Task CloseAsync()
    {
        CloseCompletionSource.SetResult(true);

        return base.CloseAsync();
    }

    protected override async Task ProceedAsync()
    {
        ViewModelState = RENRILIO.ViewModel.ViewModelState.Loading;

        try
        {
            if (_employeeId is not null)
            {
                var crmUserId = (long)_employeeId;

                var crmRootEntity =
                    await _clientFormManager.GetClientFormAsync(
                        PhoneNumber,
                        crmUserId);

                // Null and 0 both mean the user has no form for this number.
                if (crmRootEntity.Data.FormId is null or 0)
                {
                    // Only an explicit false blocks creation; a null CanAdd falls through to the
                    // create prompt.
                    if (crmRootEntity.Data.CanAdd is false)
                    {
                        await Dialog.ShowAsync(
                            string.Empty,
                            Strings.ClientFormNotFoundCantCreate,
                            "Ок");
                        return;
                    }

                    if (await Dialog.ShowYesNoAsync(
                            string.Empty,
                            Strings.ClientFormNotFoundCanCreate,
                            Strings.YesTitle,
                            Strings.NoTitle))
                    {
                        var eventArgsCreate = new ClientFormEventArgs
                        {
                            ClientForm = crmRootEntity.Data,
                            NavigationMode =
                                ClientFormNavigationMode.Create,
                            FromViewModel = _fromViewModel,
                        };

                        await NavigationManager.NavigateAsync<
                            EditClientFormViewModel,
                            ClientFormEventArgs,
                            bool>(eventArgsCreate);
                    }
                    else
                    {
                        await CloseCommand.ExecuteAsync(false);
                    }

                    return;
                }

                // InitialIndex 1 selects the form tab of ClientInfoRootViewModel, whose children
                // are info, form and documents in that order.
                var eventArgs = new ClientFormEventArgs
                {
                    InitialIndex = 1,
                    ClientForm = crmRootEntity.Data,
                    NavigationMode =
                        ClientFormNavigationMode.Preview,
                    FromViewModel = _fromViewModel,
                };

                await NavigationManager.NavigateAsync<
                    ClientInfoRootViewModel,
                    ClientFormEventArgs>(eventArgs);
            }
        }
        catch (CrmUserClientFormNotFoundException ex)
        {
            await HandleAndShowDialogAsync(ex);
        }
        catch (CrmUserClientFormNotAllowedException ex)
        {
            await HandleAndShowDialogAsync(ex);
        }
        catch (ApiException ex)
        {
            // Generic API and not-found failures show a fixed error text instead of the exception
            // message.
            await HandleAndShowDialogAsync(
                ex,
                Strings.UnknownExceptionErrorText);
        }
        catch (NotFoundException ex)
        {
            await HandleAndShowDialogAsync(
                ex,
                Strings.UnknownExceptionErrorText);
        }
        finally
        {
            // Runs on every exit, including the early returns and any exception not caught above.
            ViewModelState = RENRILIO.ViewModel.ViewModelState.Loaded;
        }
    }

    private async Task HandleAndShowDialogAsync(
        Exception exception,
        string? messageTextToDisplay = null)
    {
        // Loading is cleared before the delay and the dialog, so the indicator is gone while the
        // message shows.
        ViewModelState = RENRILIO.ViewModel.ViewModelState.Loaded;
        exception.Handle();

        await Task.Delay(100);

        await Dialog.ShowAsync(
            Strings.ErrorTitle,
            messageTextToDisplay ?? exception.Message,
            "Ок");
    }
}
