/*
 * Shows a client form read-only on page index 1 of a tabbed client view, loading it by phone
 * number when no form is held yet and turning each field into a read-only item in FormFields. Edit
 * and create commands open EditClientFormViewModel; a true result clears Entity and runs
 * ReloadCommand. The phone used is cached in _phoneWork between loads. Load errors set
 * FormErrorText and show a dialog instead of throwing.
 */
using Assistant.Common;
using Assistant.Converters;
using Assistant.Data.Entities.Crm.ClientForm;
using Assistant.Data.Entities.Customers;
using Assistant.EventArgs;
using Assistant.ViewModel.Crm.ClientForm.Abstract;
using Assistant.ViewModel.Crm.ClientForm.Editing;
using Assistant.ViewModel.Crm.ClientForm.Items;
using RENRILIO.Commands;
using RENRILIO.Dialog;
using RENRILIO.Exceptions;
using RENRILIO.Messengers;
using RENRILIO.MVVM.Navigation.Managers;
using RENRILIO.ViewModel.Abstract;
using System.Collections.Generic;
using System.Threading.Tasks;
using Assistant.Data.Entities.Documents.Sales;
using Assistant.Exceptions;
using Assistant.Extensions;
using Assistant.Managers;
using Assistant.Managers.ClientForm;
using Assistant.Managers.Customers;
using Assistant.ViewModel.Documents.Agent;
using Assistant.ViewModel.Items;

namespace Assistant.ViewModel.Crm.ClientForm.Preview;
public class ClientFormViewModel : ClientChildFormHeaderViewModel<ClientFormFieldEntity>
{
    private readonly IUserContext _userContext;
    private readonly IClientFormManager _clientFormManager;

    /// <summary>
    /// Passes default for the page index function, so that delegate is null.
    /// </summary>
    public ClientFormViewModel(IDialog dialog, IUserContext userContext, IClientFormManager clientFormManager) : this(dialog, userContext, clientFormManager, default)
    {
    }

    public ClientFormViewModel(IDialog dialog, IUserContext userContext, IClientFormManager clientFormManager, Func<int> getActivePageIndexFunc) : base(dialog, getActivePageIndexFunc)
    {
        _userContext = userContext;
        _clientFormManager = clientFormManager;

        // CanEdit and CanAdd decide whether each command may run.
        StartEditingClientFormCommand = new SafeAsyncCommand(StartEditingClientFormAsync, () => CanEdit);
        StartCreatingNewClientFormCommand = new SafeAsyncCommand(StartCreatingNewClientFormAsync, () => CanAdd);
    }
    public ISafeAsyncCommand StartEditingClientFormCommand { get; }
    public ISafeAsyncCommand StartCreatingNewClientFormCommand { get; }

    public string? FormErrorText { get; set; }

    protected override async Task InitializeAsync()
    {
        // Only page index 1 does any work; other pages leave the view unchanged.
        switch (ActivePage)
        {
            case 1:
            {
                if (Entity is null)
                {
                    try
                    {
                        // Entity is null inside this branch, so Entity?.PhoneWork gives null; the
                        // first load therefore uses the customer's validated phone, and later
                        // loads reuse whatever _phoneWork already holds.
                        string? phoneWork = _phoneWork ??= Entity?.PhoneWork.ToValidatedPhoneNumber(false)
                            ?? ClientFormEventArgs.Customer?.PhoneNumber.ToValidatedPhoneNumber(false);

                        // With no user id, GetValueOrDefault sends 0 as the user id.
                        Entity = (await _clientFormManager.GetClientFormAsync(phoneWork, _userContext.UserId.GetValueOrDefault()))
                            .Data;
                    }
                    catch (CrmUserClientFormNotFoundException ex)
                    {
                        // Each failure sets FormErrorText, notifies it and returns before any
                        // fields are built.
                        FormErrorText = Resources.Strings.ClientFormNotFound;
                        await RaisePropertyChanged(nameof(FormErrorText));
                        await HandleAndShowDialogAsync(ex);
                        return;
                    }
                    catch (CrmUserClientFormNotAllowedException ex)
                    {
                        // A form that may not be created gets its own error text, unlike the other
                        // cases.
                        FormErrorText = Resources.Strings.ClientFormCantCreate;
                        await RaisePropertyChanged(nameof(FormErrorText));
                        await HandleAndShowDialogAsync(ex);
                        return;
                    }
                    catch (ApiException ex)
                    {
                        FormErrorText = Resources.Strings.ClientFormNotFound;
                        await RaisePropertyChanged(nameof(FormErrorText));
                        // API and not-found errors show the generic unknown-error text instead of
                        // the exception's message.
                        await HandleAndShowDialogAsync(ex, Resources.Strings.UnknownExceptionErrorText);
                        return;
                    }
                    catch (RENRILIO.Exceptions.NotFoundException ex)
                    {
                        FormErrorText = Resources.Strings.ClientFormNotFound;
                        await RaisePropertyChanged(nameof(FormErrorText));
                        await HandleAndShowDialogAsync(ex, Resources.Strings.UnknownExceptionErrorText);
                        return;
                    }
                }

                var formFields = Entity.Fields.Select(field => new ClientFormReadFieldItemViewModel(Messenger, field))
                    .ToList();

                // Stores the loaded form's PhoneWork as given, so a reload after editing fetches
                // the same form by that number.
                _phoneWork = Entity.PhoneWork;

                await FormFields.ReplaceWithAsync(formFields);

                // Notifies every property, since Entity and the values derived from it may all
                // have changed.
                await RaiseAllPropertiesChanged();
                break;
            }
        }
    }

    private string? _phoneWork;

    private async Task StartEditingClientFormAsync()
    {
        var args = new ClientFormEventArgs
        {
            ClientForm = Entity,
            NavigationMode = ClientFormNavigationMode.Edit
        };

        if (await NavigationManager.NavigateAsync<EditClientFormViewModel, ClientFormEventArgs, bool>(args))
        {
            // Clearing Entity makes the next initialization fetch the form from the server again
            // instead of reusing the old copy.
            Entity = default;
            await ReloadCommand.ExecuteAsync();
        }
    }

    private async Task StartCreatingNewClientFormAsync()
    {
        var args = new ClientFormEventArgs
        {
            ClientForm = Entity,
            NavigationMode = ClientFormNavigationMode.Create
        };
        if (await NavigationManager.NavigateAsync<EditClientFormViewModel, ClientFormEventArgs, bool>(args))
        {
            Entity = default;
            await ReloadCommand.ExecuteAsync();
        }
    }

    /// <summary>
    /// Builds the same read-only item as the projection in InitializeAsync.
    /// </summary>
    private ClientFormReadFieldItemViewModel CreateFormFieldItem(ClientFormFieldEntity field)
    {
        return new ClientFormReadFieldItemViewModel(Messenger, field);
    }
}
