/*
 * Holds a yes/no answer for an editable client form field: the bool lives in IsSelected, is
 * reported as CurrentValue, is flipped by ToggleSelectionStateCommand and goes back to false in
 * ResetValue.
 */
using Assistant.Data.Entities.Crm.ClientForm.Fields;
using Assistant.ViewModel.Crm.ClientForm.Abstract.Items;
using Assistant.ViewModel.Abstract;
using RENRILIO.Commands;
using System.Collections.Generic;
using System.Threading.Tasks;
using RENRILIO.Messengers;

namespace Assistant.ViewModel.Crm.ClientForm.Items;
public class ClientFormBooleanFieldItemViewModel : BaseClientFormFieldItemViewModel<ClientFormEditFieldEntity>, ISelectableItemViewModel
{
    public ClientFormBooleanFieldItemViewModel(IMessenger messenger, ClientFormEditFieldEntity entity, List<ClientFormEditConditionEntity> conditions, bool? isSelected = null) : base(messenger, entity, conditions)
    {
        // A null isSelected keeps the backing field's default of false; a supplied value goes
        // through the setter, so RaiseFieldUpdated is handed along with it.
        if (isSelected is not null)
            IsSelected = isSelected.Value;

        ToggleSelectionStateCommand = new SafeAsyncCommand(() =>
        {
            IsSelected = !IsSelected;
            return Task.CompletedTask;
        });
    }

    public bool IsSelected
    {
        get => _isSelected;
        // The toggle, ResetValue and the constructor all write through here, passing
        // RaiseFieldUpdated to SetProperty as its callback.
        set => this.SetProperty(ref _isSelected, value, RaiseFieldUpdated);
    }
    public override object? CurrentValue => IsSelected;

    public ISafeAsyncCommand ToggleSelectionStateCommand { get; }

    protected override void ResetValue()
        => IsSelected = false;

    private bool _isSelected;
}
