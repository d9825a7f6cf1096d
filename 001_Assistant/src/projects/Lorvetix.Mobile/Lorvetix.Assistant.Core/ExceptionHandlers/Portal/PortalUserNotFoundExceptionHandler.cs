/*
 * Shows the exception's message in an error dialog with a single button. A static one-slot
 * semaphore lets only one such dialog flow run at a time across all instances.
 */
using System;
using System.Threading;
using Assistant.Resources;
using RENRILIO.Dialog;
using RENRILIO.ExceptionHandlers;
using RENRILIO.Exceptions;
using RENRILIO.IoC.Abstract;
using RENRILIO.Reporting;
using Microsoft.Extensions.Logging;

namespace Assistant.ExceptionHandlers.Portal;

public class PortalUserNotFoundExceptionHandler : ExceptionHandler
{
private readonly IDialog _dialog;
private static readonly SemaphoreSlim SemaphoreSlim = new(1, 1);

public PortalUserNotFoundExceptionHandler(HandledException exception) : base(exception)
{
    _dialog = BaseCompositionRoot.Container.Resolve<IDialog>();
}

public override async void Handle(LogLevel logLevel)
{
    RenrilioLogger.Trace<MarketNotSetExceptionHandler>(
        new[] { ("logLevel", logLevel.ToString()) },
        Exception,
        nameof(Handle));

    await SemaphoreSlim.WaitAsync();
    try
    {
        // A null exception or message gives empty dialog text; any dialog failure is written to
        // the console, so the async void method does not throw.
        await _dialog.ShowAsync(Strings.ErrorTitle, Exception?.Message ?? string.Empty, "Ок");
    }
    catch (Exception exception)
    {
        Console.WriteLine(exception);
    }
    finally
    {
        SemaphoreSlim.Release();
    }
}
}
