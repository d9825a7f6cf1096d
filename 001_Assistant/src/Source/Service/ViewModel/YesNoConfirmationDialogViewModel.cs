/*
 * Confirmation dialog that shows the question passed to Prepare and closes with a boolean result:
 * true from PositiveCommand, false from NegativeCommand.
 */
using System.Threading.Tasks;
using RENRILIO.Commands;
using RENRILIO.ViewModel;

namespace Assistant.ViewModel;

public class YesNoConfirmationDialogViewModel : PageViewModel<string, bool>
{
    private string? questionText;

    public YesNoConfirmationDialogViewModel()
    {
        PositiveCommand = new SafeAsyncCommand(OnPositiveFlow);
        NegativeCommand = new SafeAsyncCommand(OnNegativeFlow);
    }

    public ISafeAsyncCommand PositiveCommand { get; }

    public ISafeAsyncCommand NegativeCommand { get; }

    public string? QuestionText
    {
        get => questionText;
        set => SetProperty(ref questionText, value);
    }

    /// <summary>
    /// The parameter named title becomes the question text shown in the dialog.
    /// </summary>
    public override void Prepare(string title)
    {
        QuestionText = title;
    }

    private async Task OnPositiveFlow()
    {
        // The boolean is returned to the caller awaiting this page's result.
        await NavigationManager.CloseAsync(this, true);
    }

    private async Task OnNegativeFlow()
    {
        await NavigationManager.CloseAsync(this, false);
    }
}
