/*
 * Responds to a handled exception by opening a dialog view model with prepared navigation
 * arguments. Handle starts the navigation on a thread-pool task and returns at once. The dialog
 * opens only if the navigation manager reports that it can navigate to that type.
 */
using Microsoft.Extensions.Logging;
using RENRILIO.Exceptions;
using RENRILIO.IoC.Abstract;
using RENRILIO.MVVM.Navigation.Managers;
using RENRILIO.Reporting;
using RENRILIO.ViewModel.Dialog.NavigationArgs;

namespace RENRILIO.ExceptionHandlers;

public class DialogExceptionHandler : ExceptionHandler
{
    private readonly INavigationManager navigationManager;

    private readonly IDialogNavigationArgs dialogNavigationArgs;

    private readonly Type dialogViewModelType;

    public DialogExceptionHandler(HandledException exception, Type dialogViewModelType,
        IDialogNavigationArgs dialogNavigationArgs)
        : base(exception)
    {
        // The navigation manager is resolved from the container when the handler is built, not
        // when Handle runs.
        navigationManager = BaseCompositionRoot.Container.Resolve<INavigationManager>();
        this.dialogNavigationArgs = dialogNavigationArgs;
        this.dialogViewModelType = dialogViewModelType;
    }

    public override void Handle(LogLevel logLevel)
    {
        RenrilioLogger.Trace<DialogExceptionHandler>(new[] { ("logLevel", logLevel.ToString()) });

        Task.Run(async () =>
            {
                var canNavigateToDialog = await navigationManager.CanNavigateAsync(dialogViewModelType);
                if (canNavigateToDialog)
                {
                    await navigationManager.NavigateAsync(dialogViewModelType, dialogNavigationArgs);
                }
            })
            .ConfigureAwait(false);
    }
}
