/*
 * Passes a UserAccessDeniedException to its HandleAndNavigateAsync extension, together with the
 * navigation manager resolved at construction. A static one-slot semaphore keeps overlapping calls
 * from running that flow at the same time.
 */
using System.Threading;
using Assistant.Exceptions;
using Assistant.Extensions;
using RENRILIO.ExceptionHandlers;
using RENRILIO.IoC.Abstract;
using RENRILIO.MVVM.Navigation.Managers;
using Microsoft.Extensions.Logging;
using RENRILIO.Reporting;

namespace Assistant.ExceptionHandlers;

public class UserAccessDeniedExceptionHandler : ExceptionHandler
{
    private readonly INavigationManager _navigationManager;
    private static readonly SemaphoreSlim SemaphoreSlim = new(1, 1);

    public UserAccessDeniedExceptionHandler(UserAccessDeniedException exception) : base(exception)
    {
        // The container is null-checked here, so the manager is null when there is no container,
        // and it is passed on as is.
        _navigationManager = BaseCompositionRoot.Container?.Resolve<INavigationManager>();
    }

    public override async void Handle(LogLevel logLevel)
    {
        RenrilioLogger.Trace<UserAccessDeniedExceptionHandler>(
            new[] { ("logLevel", logLevel.ToString()) },
            Exception,
            nameof(Handle));
        
        await SemaphoreSlim.WaitAsync();
        try
        {
            if (Exception is UserAccessDeniedException exception)
            {
                await exception.HandleAndNavigateAsync(_navigationManager);
            }
        }
        finally
        {
            SemaphoreSlim.Release();
        }
    }
}
