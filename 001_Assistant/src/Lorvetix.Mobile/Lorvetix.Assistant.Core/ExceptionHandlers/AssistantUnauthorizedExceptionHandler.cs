/*
 * Handles an unauthorized failure by logging the user out when still logged in, then navigating to
 * the login screen. The work runs under the base handler's SemaphoreSlim, which is released before
 * navigation starts.
 */
using System;
using RENRILIO.ExceptionHandlers;
using RENRILIO.Exceptions;
using RENRILIO.Extensions;
using RENRILIO.IoC.Abstract;
using RENRILIO.Reporting;
using MvvmCross.Navigation;
using Assistant.Facades;
using Assistant.ViewModel.Login;
using Microsoft.Extensions.Logging;

namespace Assistant.ExceptionHandlers;

public class AssistantUnauthorizedExceptionHandler : UnauthorizedExceptionHandler
{
    public AssistantUnauthorizedExceptionHandler(HandledException exception) : base(exception)
    {
    }

    public override async void Handle(LogLevel logLevel)
    {
        RenrilioLogger.Trace<AssistantUnauthorizedExceptionHandler>(
            new[] { ("logLevel", logLevel.ToString()) },
            Exception,
            nameof(Handle));
        
        await SemaphoreSlim.WaitAsync();
        try
        {
            var authorizationFacade = BaseCompositionRoot.Container.Resolve<IAuthorizationFacade>();
            if (authorizationFacade.IsLoggedIn)
            {
                await authorizationFacade.LogoutAsync();
            }
        }
        catch (UnauthorizedException exception)
        {
            // An unauthorized error during logout is only logged, not handled again; other errors
            // go through the general Handle path instead of escaping the async void method.
            RenrilioLogger.Error<AssistantUnauthorizedExceptionHandler>(exception.Message, exception);
        }
        catch (Exception exception)
        {
            exception.Handle();
        }
        finally
        {
            SemaphoreSlim.Release();
            // Navigation sits in finally, so the login screen opens even after a failed logout or
            // when no one was logged in.
            BaseCompositionRoot.Container.Resolve<IMvxNavigationService>().Navigate<LoginViewModel>();
        }
    }
}
