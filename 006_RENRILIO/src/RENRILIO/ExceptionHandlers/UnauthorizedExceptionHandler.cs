/*
 * Logs the user out when an unauthorized error is handled.
 */
using Microsoft.Extensions.Logging;
using RENRILIO.Authorization.Managers;
using RENRILIO.Exceptions;
using RENRILIO.IoC.Abstract;
using RENRILIO.Reporting;

namespace RENRILIO.ExceptionHandlers;

public class UnauthorizedExceptionHandler : ExceptionHandler
{
    protected static readonly SemaphoreSlim SemaphoreSlim = new(1, 1);

    public UnauthorizedExceptionHandler(HandledException exception) : base(exception)
    {
    }

    /// <summary>
    /// Because Handle is async void, it returns to its caller at the first await, before logout
    /// finishes.
    /// </summary>
    public override async void Handle(LogLevel logLevel)
    {
        RenrilioLogger.Trace<UnauthorizedExceptionHandler>(
            new[] { ("logLevel", logLevel.ToString()) },
            Exception);

        // The shared semaphore lets one handler at a time check IsLoggedIn and log out, so
        // concurrent unauthorized errors do not start overlapping logouts.
        await SemaphoreSlim.WaitAsync();
        try
        {
            var loginManager = BaseCompositionRoot.Container.Resolve<ILoginManager>();
            if (loginManager.IsLoggedIn)
            {
                await loginManager.LogoutAsync();
            }
        }
        finally
        {
            SemaphoreSlim.Release();
        }
    }
}
