/*
 * Coordinates sign-in. It sends credentials through the login service with retries from the job
 * scheduler, stores the returned token through the token manager, and hands the token to the REST
 * client so later requests carry it. Silent login skips the network and authorizes the client from
 * the stored token, returning false on a HandledException. Logout clears both the client and the
 * stored token.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using RENRILIO.Authorization.Dto;
using RENRILIO.Authorization.Exceptions;
using RENRILIO.Authorization.Services;
using RENRILIO.Common;
using RENRILIO.Data.Dtos;
using RENRILIO.Exceptions;
using RENRILIO.Extensions;
using RENRILIO.Reporting;
using RENRILIO.Rest;
using RENRILIO.Application;
using RENRILIO.Platform;

namespace RENRILIO.Authorization.Managers;

public class LoginManager : ILoginManager
{
    private readonly ILoginService loginService;
    private readonly ITokenManager tokenManager;
    private readonly IConnectivityService connectivityService;
    private readonly IJobScheduler jobScheduler;
    private readonly IRestClient restClient;

    public LoginManager(ILoginService loginService, ITokenManager tokenManager, IConnectivityService connectivityService,
        IJobScheduler jobScheduler, IRestClient restClient)
    {
        this.loginService = loginService;
        this.tokenManager = tokenManager;
        this.connectivityService = connectivityService;
        this.jobScheduler = jobScheduler;
        this.restClient = restClient;
    }
    
    /// <summary>
    /// With TokenManager this checks only the in-memory token, so it stays false until a login or
    /// GetAuthorizationTokenAsync has loaded one.
    /// </summary>
    public bool IsLoggedIn => !tokenManager.IsAuthorizationTokenEmpty;

    public virtual async Task LoginAsync(string authorizationUrl, string login, string password)
    {
        RenrilioLogger.Trace<LoginManager>();
        // Uses ErrorDto as the error body type.
        await LoginAsync<ErrorDto>(authorizationUrl, login, password);
    }    
    
    public virtual async Task LoginAsync<TErrorDto>(string authorizationUrl, string login, string password)
        where TErrorDto : IErrorDto 
    {
        RenrilioLogger.Trace<LoginManager>();
        
        var authorizationRequestDto = new AuthorizationRequestDto(login, password);

        try
        {
            // Makes up to Constants.SchedulerDefaultRepeatCount attempts, which is 3. No handler
            // or scheduler token is given, so earlier failures are dropped and the final one is
            // rethrown by this await for the catches below. The connectivity token reaches only
            // the login service call.
            var authorizationResponseDto = await jobScheduler.ScheduleRepetitiveWithCount(() =>
                    loginService.LoginAsync<TErrorDto>(authorizationUrl, authorizationRequestDto, connectivityService.InternetConnectionCancellationToken),
                Constants.SchedulerDefaultRepeatCount);

            await tokenManager.SaveAuthorizationTokenAsync(authorizationResponseDto.AccessToken, authorizationResponseDto.TokenType);
            // The token is read back through the manager rather than built here, so the client
            // receives the instance the manager holds.
            var authorizationToken = await tokenManager.GetAuthorizationTokenAsync();
            
            restClient.Authorize(authorizationToken);
        }
        catch (HttpRequestException exception)
        {
            // Only these two exception types are translated; any other exception propagates
            // unchanged.
            throw new NoInternetException(exception, GetType());
        }
        catch (ApiException exception)
        {
            throw new AuthorizationException(exception);
        }
    }

    public virtual async Task<bool> LoginSilentlyAsync()
    {
        RenrilioLogger.Trace<LoginManager>();
        
        try
        {
            var authorizationToken = await tokenManager.GetAuthorizationTokenAsync();
            
            restClient.Authorize(authorizationToken);
        }
        catch (HandledException exception)
        {
            // The failure is reported through ThrowThenHandle and turned into false; exceptions of
            // other types still propagate.
            exception.ThrowThenHandle();
            return false;
        }

        return true;
    }

    public virtual Task LogoutAsync()
    {
        // Both steps are synchronous, so a completed task is returned.
        restClient.ClearAuthorization();
        tokenManager.RemoveAuthorizationToken();

        return Task.CompletedTask;
    }
}
