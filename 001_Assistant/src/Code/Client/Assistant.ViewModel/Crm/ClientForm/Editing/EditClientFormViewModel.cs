/*
 * Builds an editable client form from the field definitions and display conditions that the client
 * form manager returns, and fills each field item from the existing entity unless a new form is
 * being created. A messenger subscription runs on each field value change. It works out whether
 * any item differs from the stored values, recomputes which items are visible, and refreshes the
 * confirm command. Confirming turns every item into a request body entity, sending 0 for hidden
 * items, and submits them with EditClientFormAsync. Closing with pending changes asks the user
 * first. FormFields is filled only by InitializeAsync, so change tracking and the confirm check
 * have nothing to inspect before it runs.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Assistant.Collections;
using Assistant.Data.Entities.Crm.ClientForm;
using Assistant.Data.Entities.Crm.ClientForm.Create;
using Assistant.Data.Entities.Crm.ClientForm.Fields;
using Assistant.Data.Enums.ClientForm;
using Assistant.Exceptions;
using Assistant.Extensions;
using Assistant.Managers;
using Assistant.Managers.ClientForm;
using Assistant.Messages;
using Assistant.Resources;
using Assistant.ViewModel.Crm.ClientForm.Abstract;
using Assistant.ViewModel.Crm.ClientForm.Abstract.Items;
using Assistant.ViewModel.Crm.ClientForm.Items;
using RENRILIO.Commands;
using RENRILIO.Dialog;
using RENRILIO.Extensions;
using RENRILIO.Exceptions;
using RENRILIO.ViewModel;

namespace Assistant.ViewModel.Crm.ClientForm.Editing
{
    public class EditClientFormViewModel : ClientFormHeaderViewModel<ClientFormEditFieldEntity>
    {
        /// <summary>
        /// Form id sent to EditClientFormAsync when the navigation mode is Create, in place of
        /// Entity.FormId.
        /// </summary>
        private const int NewClientFormId = 0;
        private const int ResetClientFormValueId = 0;
        private readonly IClientFormManager _clientFormManager;
        private readonly IUserContext _userContext;
        /// <summary>
        /// Set only by OnPropertyChanged, so it stays false until the first value-changed message
        /// arrives. CanConfirmChanges requires it, which keeps the confirm command disabled until
        /// the user edits something. CloseAsync reads it to decide whether to ask before leaving.
        /// </summary>
        private bool _hasChanges;

        public EditClientFormViewModel(IClientFormManager clientFormManager, IDialog dialog, IUserContext userContext)
            : base(dialog)
        {
            _userContext = userContext;
            _clientFormManager = clientFormManager;
            // Every field value change reruns change detection, visibility and the confirm check;
            // the subscription is disposed together with the view model's Disposables.
            Messenger.Subscribe<ClientFormFieldValueChangedMessage>(_ => OnPropertyChanged())
                     .DisposeWith(Disposables);

            ConfirmChangesCommand = new SafeAsyncCommand(OnChangesConfirmed, CanConfirmChanges);
        }

        /// <summary>
        /// Field definitions from the last InitializeAsync call, in the order the items are built;
        /// null before initialization.
        /// </summary>
        public List<ClientFormEditFieldEntity>? Fields { get; private set; }
        public ISafeAsyncCommand ConfirmChangesCommand { get; }

        public string Title => NavigationMode == ClientFormNavigationMode.Create
            ? Strings.ClientFormCreateTitle
            : Strings.ClientFormEditTitle;

        protected override async Task InitializeAsync()
        {
            // Read once here and passed to every company item, with 0 when there is no user id.
            var userId = _userContext.UserId;

            var response = await _clientFormManager.GetClientFormFieldsAsync();
            // The null-forgiving operator means a response without Data throws here instead of
            // leaving the form empty.
            Fields = response.Data!.Fields;

            var conditions = response.Data.Conditions;
            var items = new List<BaseClientFormFieldItemViewModel<ClientFormEditFieldEntity>>();

            foreach (var field in Fields)
            {
                // In Create mode no stored value is looked up, so every item starts empty.
                // Otherwise the first stored field with the same Code supplies the value; if none
                // matches, the item is built as empty as well.
                var fieldEntity = NavigationMode == ClientFormNavigationMode.Create
                    ? null
                    : Entity?.Fields?.FirstOrDefault(fieldEntity => fieldEntity.Code.Equals(field.Code));

                // A field whose Type matches none of these cases gets no item and so never appears
                // in FormFields.
                switch (field.Type)
                {
                    case ClientFormFieldType.Enumeration:
                        BaseClientFormFieldItemViewModel<ClientFormEditFieldEntity> tagFieldItemViewModel =
                            fieldEntity is null
                                ? new ClientFormTagFieldItemViewModel(Messenger, field, conditions)
                                : new ClientFormTagFieldItemViewModel(Messenger, field, conditions,
                                                                      fieldEntity.ValueId);

                        items.Add(tagFieldItemViewModel);
                        break;

                    case ClientFormFieldType.String:
                        BaseClientFormFieldItemViewModel<ClientFormEditFieldEntity> stringFieldItemViewModel =
                            fieldEntity is null
                                ? new ClientFormStringFieldItemViewModel(Messenger, field, conditions)
                                : new ClientFormStringFieldItemViewModel(Messenger, field, conditions,
                                                                         fieldEntity.Value);

                        items.Add(stringFieldItemViewModel);
                        break;

                    case ClientFormFieldType.Double:
                        BaseClientFormFieldItemViewModel<ClientFormEditFieldEntity> doubleFieldItemViewModel;

                        // A null stored value gives an empty item. Otherwise the stored string
                        // goes through the quantity presentation extension and is parsed back with
                        // CurrentUICulture and NumberStyles.Any; text that does not parse makes
                        // double.Parse throw a FormatException.
                        if (fieldEntity?.Value is null)
                        {
                            doubleFieldItemViewModel =
                                new ClientFormDoubleFieldItemViewModel(Messenger, field, conditions);
                        }
                        else
                        {
                            var presentationNumber =
                                fieldEntity.Value.ToQuantityStringPresentationAccordingToCurrentUiCulture();
                            var localDouble = double.Parse(presentationNumber, NumberStyles.Any,
                                                           CultureInfo.CurrentUICulture);

                            doubleFieldItemViewModel =
                                new ClientFormDoubleFieldItemViewModel(Messenger, field, conditions,
                                                                       localDouble);
                        }

                        items.Add(doubleFieldItemViewModel);
                        break;

                    case ClientFormFieldType.Boolean:
                        BaseClientFormFieldItemViewModel<ClientFormEditFieldEntity> booleanFieldItemViewModel =
                            new ClientFormBooleanFieldItemViewModel(Messenger, field, conditions);

                        if (fieldEntity is not null)
                        {
                            // Only a stored value of exactly "1" marks the item selected. "0",
                            // "true" or any other text leaves it unselected, so "1" gives true and
                            // "0" gives false.
                            var isSelected = string.Equals(fieldEntity.Value, "1", StringComparison.InvariantCultureIgnoreCase);

                            booleanFieldItemViewModel =
                                new ClientFormBooleanFieldItemViewModel(Messenger, field, conditions, isSelected);
                        }

                        items.Add(booleanFieldItemViewModel);
                        break;

                    case ClientFormFieldType.Location:
                        ClientFormLocationFieldItemViewModel? locationFieldItemViewModel = fieldEntity is null
                            ? new ClientFormLocationFieldItemViewModel(Messenger, NavigationManager, field, conditions)
                            : new ClientFormLocationFieldItemViewModel(Messenger, NavigationManager, field, conditions,
                                                                       fieldEntity.ValueId, fieldEntity.Value);

                        items.Add(locationFieldItemViewModel);
                        break;

                    case ClientFormFieldType.Company:
                        // Company items also receive the manager and the dialog service, which the
                        // location items do not.
                        ClientFormCompanyFieldItemViewModel? clientFormCompanyFieldItemViewModel = fieldEntity is null
                            ? new ClientFormCompanyFieldItemViewModel(Messenger, NavigationManager, _clientFormManager,
                                                                      Dialog, field, conditions, userId ?? 0)
                            : new ClientFormCompanyFieldItemViewModel(Messenger, NavigationManager, _clientFormManager,
                                                                      Dialog, field, conditions, userId ?? 0,
                                                                      fieldEntity.ValueId, fieldEntity.Value);

                        items.Add(clientFormCompanyFieldItemViewModel);
                        break;
                }
            }

            // The items must all be in FormFields before conditions are evaluated, because a
            // condition looks up other items by their field code. Passing true tells each item
            // that this is the initial evaluation.
            await FormFields.ReplaceWithAsync(items);
            UpdateToItemConditions(true);
            // At this point _hasChanges is still false, so the command ends up disabled even when
            // every required field is already filled.
            ConfirmChangesCommand.RaiseCanExecuteChanged();
        }

        protected override async Task CloseAsync()
        {
            // With no pending changes the view closes at once; otherwise it closes only when the
            // user answers Yes, and a No answer keeps the form open.
            if (_hasChanges)
            {
                var dlgResult = await Dialog.ShowYesNoAsync(Strings.AreYouSureToExitMessageText, string.Empty,
                                                            Strings.YesTitle, Strings.NoTitle);
                await Task.Delay(100);

                if (dlgResult)
                {
                    // False here, against true after a successful save, lets the caller tell a
                    // cancelled close from a saved one.
                    await CloseToViewModelAsync(false);
                }

                return;
            }

            await CloseToViewModelAsync(false);
        }

        private async Task OnChangesConfirmed()
        {
            // Without a user id nothing is sent and the busy state is never entered, so the
            // command ends silently.
            if (!_userContext.UserId.HasValue)
            {
                return;
            }

            // The finally block puts the state back to Normal on success and on every handled or
            // unhandled exception.
            ViewModelState = ViewModelState.Busy;

            try
            {
                var userId = _userContext.UserId.Value;

                var clientFormFieldBodyItems = FormFields.Select(formField =>
                {
                    var fieldCode = formField.FieldCode;

                    // Hidden items always send 0, whatever they hold. For visible items, a tag
                    // with no selection (-1) sends 0, and a missing location or agent id sends 0.
                    // An empty or whitespace string sends the text "0", and a boolean sends 1 or
                    // 0. The values are boxed as object, so the list mixes numbers and strings. An
                    // item type without an arm throws ArgumentOutOfRangeException, which none of
                    // the catch blocks below handle.
                    object value = formField.IsVisible
                        ? formField switch
                        {
                            ClientFormTagFieldItemViewModel tagFieldItemViewModel => tagFieldItemViewModel.SelectedTagId == -1
                                ? 0
                                : tagFieldItemViewModel.SelectedTagId,
                            ClientFormDoubleFieldItemViewModel doubleFieldItemViewModel =>
                                doubleFieldItemViewModel.FieldDoubleValue,
                            ClientFormLocationFieldItemViewModel clientFormLocationFieldItemViewModel =>
                                clientFormLocationFieldItemViewModel.LocationId ?? 0,
                            ClientFormCompanyFieldItemViewModel clientFormCompanyFieldItemViewModel =>
                                clientFormCompanyFieldItemViewModel.SelectedAgentId ?? 0,
                            ClientFormStringFieldItemViewModel stringFieldItemViewModel =>
                                string.IsNullOrWhiteSpace(stringFieldItemViewModel.FieldTextValue)
                                    ? 0.ToString()
                                    : stringFieldItemViewModel.FieldTextValue,
                            ClientFormBooleanFieldItemViewModel booleanFieldItemViewModel => booleanFieldItemViewModel.IsSelected
                                ? 1
                                : 0,
                            _ => throw new ArgumentOutOfRangeException(nameof(formField), formField, null)
                        }
                        : 0;

                    return new ClientFormRequestBodyFieldsEntity(fieldCode, value, formField.FieldName);
                }).ToList();

                // Create mode sends NewClientFormId (0) as the form id; otherwise the form id of
                // the entity being edited is sent. The phone number always comes from Entity.
                await _clientFormManager.EditClientFormAsync(
                    Entity.PhoneWork,
                    userId,
                    NavigationMode == ClientFormNavigationMode.Create
                        ? NewClientFormId
                        : Entity.FormId,
                    clientFormFieldBodyItems);

                // Reached only when the manager call returns without throwing; a handled failure
                // leaves the form open for the user to correct.
                await CloseToViewModelAsync(true);
            }
            catch (CrmEditClientFormValidationException crmValidationRequestException)
            {
                // Validation failures are shown without fallback text. The API and not-found cases
                // below fall back to UnknownExceptionErrorText. Other exception types propagate to
                // the caller.
                await HandleAndShowDialogAsync(crmValidationRequestException);
            }
            catch (ApiException apiException)
            {
                await HandleAndShowDialogAsync(apiException, Strings.UnknownExceptionErrorText);
            }
            catch (NotFoundException notFoundException)
            {
                await HandleAndShowDialogAsync(notFoundException, Strings.UnknownExceptionErrorText);
            }
            finally
            {
                ViewModelState = ViewModelState.Normal;
            }
        }

        private void OnPropertyChanged()
        {
            // Any stops at the first item that differs from its stored baseline. In Create mode
            // every baseline is empty. For example, typing "abc" into a string item compares "abc"
            // with string.Empty and sets the flag.
            _hasChanges = FormFields.Any(formField =>
            {
                var fieldEntity =
                    NavigationMode != ClientFormNavigationMode.Create
                        ? Entity?.Fields?.FirstOrDefault(entityField => entityField.Code == formField.FieldCode)
                        : null;

                return formField switch
                {
                    ClientFormTagFieldItemViewModel tagFieldItemViewModel => tagFieldItemViewModel.SelectedTagId
                        .NotEquals(fieldEntity?.ValueId ?? -1),
                    ClientFormLocationFieldItemViewModel locationFieldItemViewModel =>
                        locationFieldItemViewModel.LocationId != fieldEntity?.ValueId,
                    ClientFormCompanyFieldItemViewModel clientFormCompanyFieldItemViewModel =>
                        clientFormCompanyFieldItemViewModel.SelectedAgentId != fieldEntity?.ValueId,
                    ClientFormStringFieldItemViewModel stringFieldItemViewModel =>
                        stringFieldItemViewModel.FieldTextValue != null &&
                        stringFieldItemViewModel.FieldTextValue.NotEquals(fieldEntity is null
                            ? string.Empty
                            : fieldEntity.Value),
                    ClientFormBooleanFieldItemViewModel booleanFieldItemViewModel => booleanFieldItemViewModel.IsSelected
                        .NotEquals(fieldEntity is not null &&
                                   string.Equals(fieldEntity.Value, "1", StringComparison.InvariantCultureIgnoreCase)),
                    _ => throw new ArgumentOutOfRangeException(nameof(formField), formField, null)
                };
            });

            // Visibility is recomputed on every change, with firstInit false, before the command
            // re-queries CanConfirmChanges.
            UpdateToItemConditions();
            ConfirmChangesCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// An item with no conditions is forced visible. Otherwise it receives the current value of
        /// every item whose FieldCode appears as an IfFieldCode in its conditions. For example, an
        /// item with a condition on field "A" receives [("A", current value of A)]. If none of the
        /// referenced codes exists in the form, the item's visibility is left as it was.
        /// </summary>
        private void UpdateToItemConditions(bool firstInit = false)
        {
            foreach (var field in FormFields)
            {
                if (field.Conditions.IsEmpty())
                {
                    field.IsVisible = true;
                    continue;
                }

                var conditionCodes = field.Conditions.Select(condition => condition.IfFieldCode).ToList();
                var conditionFormFields = FormFields?.Where(x => conditionCodes.Contains(x.FieldCode))?.ToList();

                if (conditionFormFields is not null && !conditionFormFields.IsEmpty())
                {
                    // The values are copied into ConditionItemEntity pairs, so UpdateToConditions
                    // sees the values as they are at this moment rather than live items.
                    var conditionItems = conditionFormFields.Select(formField =>
                                                       new ConditionItemEntity(formField.FieldCode,
                                                                               formField.CurrentValue))
                                                   .ToList();

                    field.UpdateToConditions(conditionItems, firstInit);
                }
            }
        }

        /// <summary>
        /// Only IsRequired is filtered on, so a required item still has to be filled even while it
        /// is hidden. A tag must differ from -1, a location or company needs an id, and a string
        /// needs non-whitespace text. A boolean always passes, since unselected is a valid answer.
        /// On top of that, at least one change must exist.
        /// </summary>
        private bool CanConfirmChanges()
        {
            var requiredFields =
                FormFields.Where(field => field.IsRequired).ToList();

            return requiredFields.All(requiredField => requiredField switch
                        {
                            ClientFormTagFieldItemViewModel
                                tagFieldItemViewModel => tagFieldItemViewModel.SelectedTagId != -1,
                            ClientFormLocationFieldItemViewModel locationFieldItemViewModel => locationFieldItemViewModel
                                .LocationId.HasValue,
                            ClientFormCompanyFieldItemViewModel clientFormCompanyFieldItemViewModel =>
                                    clientFormCompanyFieldItemViewModel.SelectedAgentId.HasValue,
                            ClientFormStringFieldItemViewModel stringFieldItemViewModel =>
                                    !string.IsNullOrWhiteSpace(stringFieldItemViewModel.FieldTextValue),
                            ClientFormBooleanFieldItemViewModel => true,
                            _ => false
                        })
                   && _hasChanges;
        }
    }
}
