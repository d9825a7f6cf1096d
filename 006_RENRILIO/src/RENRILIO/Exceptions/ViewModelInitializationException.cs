/*
 * Exception for a failed view model initialization that supplies its own handling details to
 * HandledException. These are the Critical log level, the SomethingWentWrongDialogViewModel type,
 * and navigation arguments holding the title, button title and confirmation command.
 */
using RENRILIO.Commands;
using RENRILIO.ViewModel.Dialog.NavigationArgs;
using RENRILIO.ViewModel.Dialog;
using Microsoft.Extensions.Logging;
using Serilog;

namespace RENRILIO.Exceptions;

public class ViewModelInitializationException : HandledException
{
    private const string ConfirmationTitle = "Оновити сторінку";
    private const string Title = "Вибачте, щось пішло не так...";
    private readonly ISafeCommand
        confirmationCommand;

    private readonly string
        confirmationTitle,
        title;

    public ViewModelInitializationException(Exception exception, ISafeCommand confirmationCommand,
        string title = Title, string confirmationTitle = ConfirmationTitle)
        : base(exception)
    {
        this.confirmationCommand = confirmationCommand;
        this.confirmationTitle = confirmationTitle;
        this.title = title;
    }

    protected override LogLevel LogLevel => LogLevel.Critical;

    /// <summary>
    /// A new arguments object is built on each access from the stored command and titles.
    /// </summary>
    protected override IDialogNavigationArgs DialogNavigationArgs =>
        new SomethingWentWrongDialogNavigationArgs(confirmationCommand, title, confirmationTitle);

    protected override Type DialogViewModelType => typeof(SomethingWentWrongDialogViewModel);
}
