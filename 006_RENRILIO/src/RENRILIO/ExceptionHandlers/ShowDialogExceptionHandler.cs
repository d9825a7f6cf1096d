/*
 * Base handler that can display a title and message dialog; its own Handle does nothing, so
 * subclasses decide when to call ShowDialog.
 */
using Microsoft.Extensions.Logging;
using RENRILIO.Dialog;
using RENRILIO.DeviceServices.Managers;
using RENRILIO.IoC.Abstract;

namespace RENRILIO.ExceptionHandlers;

public class ShowDialogExceptionHandler : ExceptionHandler
{
    private const int DialogShowDelay = 200;

    public ShowDialogExceptionHandler(Exceptions.HandledException exception) : base(exception)
    {
    }

    public override void Handle(LogLevel logLevel)
    {
    }

    protected void ShowDialog(string title, string message)
    {
        var onUiThreadRunner = BaseCompositionRoot.Container.Resolve<IOnUiThreadRunner>();
        // Waits 200 ms off the UI thread, then resolves and shows the dialog on the UI thread
        // without awaiting it; ShowDialog itself returns immediately.
        Task.Run(async () =>
        {
            await Task.Delay(DialogShowDelay);
            onUiThreadRunner.Run(() =>
            {
                var dialog = BaseCompositionRoot.Container.Resolve<IDialog>();
                dialog.ShowAsync(title, message, "Ок");
            });
        });
    }
}
