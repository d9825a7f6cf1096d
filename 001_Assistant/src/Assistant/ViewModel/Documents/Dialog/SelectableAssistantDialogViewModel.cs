/*
 * Dialog whose title, subtitle and selectable-option label come from the string tuple passed to
 * Prepare, so callers choose the texts at run time.
 */
using Assistant.ViewModel.Dialog.Abstract;

namespace Assistant.ViewModel.Dialog;

public class
    SelectableAssistantDialogViewModel : BaseSelectablePropertyDialogViewModel<(string title, string subtitle, string
        selectableOption)>
{
    private string _title;
    private string _subtitle;
    private string _selectableOptionTitle;

    public override string DialogTitleString => _title;

    public override string DialogSubtitleString => _subtitle;

    public override string SelectablePropertyTitle => _selectableOptionTitle;

    /// <summary>
    /// Until Prepare runs, all three overridden text properties return null.
    /// </summary>
    public override void Prepare((string title, string subtitle, string selectableOption) dialogOptions)
    {
        _title = dialogOptions.title;
        _subtitle = dialogOptions.subtitle;
        _selectableOptionTitle = dialogOptions.selectableOption;
    }
}
