/*
 * Lets the user pick a company for a client form field by opening the agent picker page, then
 * keeps the agent's numeric code in SelectedAgentId and a display name in FieldTextValue. CanClear
 * depends only on SelectedAgentId, so every change to it is followed by a CanClear notification.
 * Lookup and parse failures are shown in a dialog instead of being thrown, and leave the earlier
 * selection in place.
 */
using Assistant.Data.Entities.Crm.ClientForm.Fields;
using Assistant.Data.Entities.Documents.Sales;
using Assistant.Exceptions;
using Assistant.Managers.ClientForm;
using Assistant.ViewModel.Documents.Agent;
using RENRILIO.Dialog;
using RENRILIO.Messengers;
using RENRILIO.MVVM.Navigation.Managers;

namespace Assistant.ViewModel.Crm.ClientForm.Items;

public class ClientFormCompanyFieldItemViewModel : ClientFormSelectFieldItemViewModel
{
    private readonly IClientFormManager _clientFormManager;
    private readonly IDialog _dialog;
    private readonly long _managerId;

    public ClientFormCompanyFieldItemViewModel(IMessenger messenger,
        INavigationManager navigationManager,
        IClientFormManager clientFormManager,
        IDialog dialog,
        ClientFormEditFieldEntity entity,
        List<ClientFormEditConditionEntity> conditions,
        long managerId,
        long? organizationId = null,
        string? fieldTextValue = null)
        : base(navigationManager, messenger, entity, conditions, fieldTextValue)
    {
        _clientFormManager = clientFormManager;
        _managerId = managerId;
        _dialog = dialog;

        // A supplied organizationId starts the field with a company already chosen, which also
        // makes CanClear true.
        if (organizationId is not null)
            SelectedAgentId = organizationId;
    }

    public long? SelectedAgentId { get; private set; }

    public override bool CanClear => SelectedAgentId is not null;

    protected override async Task SelectAsync()
    {
        // With no selection, -1 is passed; the current FieldTextValue goes along as the picker's
        // search text.
        var edrpou = SelectedAgentId ?? -1;
        var entity = await NavigationManager.NavigateAsync<SelectAgentViewModel, (long edrpou, string? SearchText), AgentEntity?>((edrpou, FieldTextValue));

        // A null result from the picker leaves both the selection and the text unchanged.
        if (entity is null)
            return;
            
        // Edrpou is a string and only a value that parses as a long is accepted: "12345678"
        // becomes 12345678, while null or "12-34" ends in the else branch's error dialog.
        if (entity?.Edrpou is not null && long.TryParse(entity.Edrpou, out edrpou))
        {
            try
            {
                var existingClientFormCompanyEntity =
                    await _clientFormManager.GetClientFormCompanyAsync(edrpou, _managerId);
                
                // Set only after the lookup returns, so a not-found exception keeps the previous
                // id; the name from the stored company record wins over the picker's Title.
                SelectedAgentId = edrpou;
                FieldTextValue = existingClientFormCompanyEntity?.Name ?? entity?.Title;
                await RaisePropertyChanged(nameof(CanClear));
            }
            catch (CrmUserClientFormNotFoundException ex)
            {
                await Task.Delay(100);
                await _dialog.ShowAsync(Resources.Strings.ErrorTitle,
                    ex.Message, "Ок");  
            }
        }
        else
        {
            await Task.Delay(100);
            await _dialog.ShowAsync(Resources.Strings.ErrorTitle,
                Resources.Strings.CompanyWithEmptyEdrpou, "Ок");                
        }
    }

    protected override void Clear()
    {
        // default for long? is null, which turns CanClear false.
        SelectedAgentId = default;
        FieldTextValue = string.Empty;
        RaisePropertyChanged(nameof(CanClear));
    }
}
