/*
 * Base for two-option dialogs that close with a tuple of a boolean and SecondaryResult. The main
 * command sets the boolean to true and the secondary command sets it to false, and both then
 * close. Subclasses supply the title and may override the subtitle and the button labels.
 */
using System.Threading.Tasks;
using Assistant.Resources;
using RENRILIO.Commands;
using RENRILIO.ViewModel;
using RENRILIO.ViewModel.Abstract;
using RENRILIO.ViewModel.Dialog;

namespace Assistant.ViewModel.Dialog.Abstract;

public abstract class BaseAssistantDialogViewModel<TParameter, TResult>
    : PageViewModel<TParameter, (bool isPrimaryResult, TResult secondaryResult)>, IDialogViewModel
{
    protected BaseAssistantDialogViewModel()
    {
        MainActionCommand = new SafeAsyncCommand(MainActionAsync);
        SecondaryActionCommand = new SafeAsyncCommand(SecondaryActionAsync);
    }

    /// <summary>
    /// Set by the action commands just before closing; SecondaryResult is returned as it stands at
    /// that moment.
    /// </summary>
    public bool PrimaryResult { get; set; }
    public TResult SecondaryResult { get; set; }

    public ISafeAsyncCommand MainActionCommand { get; }
    public ISafeAsyncCommand SecondaryActionCommand { get; }
    public abstract string DialogTitleString { get; }

    public virtual string DialogSubtitleString { get; }

    public virtual string PrimaryOptionTitle => Strings.AppYesPascalCase;
    public virtual string SecondaryOptionTitle => Strings.AppNoPascalCase;

    protected override Task CloseAsync()
    {
        // The tuple is built from the current property values at close time, so changes made after
        // closing are not returned.
        return NavigationManager.CloseAsync(this, (PrimaryResult, SecondaryResult));
    }

    protected virtual async Task MainActionAsync()
    {
        PrimaryResult = true;
        await CloseAsync();
    }

    protected virtual async Task SecondaryActionAsync()
    {
        PrimaryResult = false;
        await CloseAsync();
    }
}
