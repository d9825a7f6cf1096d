/*
 * Dialog view models whose secondary result is a bool flag that a bound command flips. The
 * non-generic variant takes a bool parameter, which its Prepare ignores.
 */
using RENRILIO.Commands;

namespace Assistant.ViewModel.Dialog.Abstract;

public abstract class BaseSelectablePropertyDialogViewModel<TParameter> : BaseAssistantDialogViewModel<
        TParameter,
        bool>
{
    protected BaseSelectablePropertyDialogViewModel() =>
        ToggleSelectablePropertyCommand =
            new SafeCommand(ToggleSelectableProperty);

    public abstract string SelectablePropertyTitle { get; }

    public ISafeCommand ToggleSelectablePropertyCommand { get; }

    private void ToggleSelectableProperty()
    {
        SecondaryResult = !SecondaryResult;
        // Notifies the view so the toggled value shows at once.
        RaisePropertyChanged(nameof(SecondaryResult));
    }

}

public abstract class BaseSelectablePropertyDialogViewModel :
    BaseSelectablePropertyDialogViewModel<bool>
{
    public override void Prepare(bool parameter)
    {
    }
}
