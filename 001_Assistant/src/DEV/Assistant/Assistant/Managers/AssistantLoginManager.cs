/*
 * Adds a credential login to the base LoginManager. It builds an authorization request from the
 * login and password, then sends it through the login service to the auth URL. The call is
 * cancelled by the connectivity service's internet cancellation token. An ApiException with status
 * 500 is rethrown unchanged. Any other ApiException is wrapped in an AuthorizationException.
 * Exceptions of other types pass through untouched.
 */
using System;
using System.Threading.Tasks;

using Assistant.Factories;
using Assistant.Services;

using RENRILIO.Authorization.Managers;
using RENRILIO.Authorization.Dto;
using RENRILIO.Authorization.Exceptions;
using RENRILIO.Authorization.Services;
using RENRILIO.Data.Dtos;
using RENRILIO.Exceptions;
using RENRILIO.Platform;
using RENRILIO.Rest;
using RENRILIO.Reporting;

using Assistant.Managers.Authorization;

namespace Assistant.Managers;

public class AssistantLoginManager : LoginManager, IAssistantLoginManager
{
    private readonly ILoginService _loginService;
    private readonly IConnectivityService _connectivityService;

    public AssistantLoginManager(
        ILoginService loginService,
        RENRILIO.Authorization.Managers.ITokenManager tokenManager,
        RENRILIO.Platform.IConnectivityService connectivityService,
        RENRILIO.Application.IJobScheduler jobScheduler,
        IRestClient restClient) : base(loginService, tokenManager, connectivityService, jobScheduler, restClient)
    {
        _loginService = loginService;
        _connectivityService = connectivityService;
    }

    /// <summary>
    /// TErrorDto is passed through unchanged to ILoginService.LoginAsync.
    /// </summary>
    public async Task<AuthorizationResponseDto> LoginAsync<TErrorDto>(string login, string password)
        where TErrorDto : IErrorDto
    {
        RenrilioLogger.Trace<AssistantLoginManager>();

        var authorizationRequest = new AuthorizationRequestDto(login, password);

        try
        {
            var authorizationResponse = await _loginService.LoginAsync<TErrorDto>(RestResources.Authorization.AuthUrl,
                authorizationRequest,
                _connectivityService.InternetConnectionCancellationToken);

            return authorizationResponse;
        }
        catch (ApiException apiException)
        {
            // Only status 500 keeps its ApiException type. For example, a 401 or a 400 reaches the
            // caller as an AuthorizationException that wraps the original exception.
            if (apiException.StatusCode == 500)
            {
                throw;
            }
            throw new AuthorizationException(apiException);
        }
    }
}
