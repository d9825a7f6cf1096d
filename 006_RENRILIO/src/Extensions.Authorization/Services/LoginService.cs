/*
 * Performs the login request: it serializes the credentials to UTF-8 JSON, POSTs them to the given
 * URL through the inherited RestClient with the caller's cancellation token, and turns the
 * response into an AuthorizationResponseDto, passing TErrorDto on to ReturnResultAsync.
 */
using RENRILIO.Authorization.Dto;
using RENRILIO.Data.Dtos;
using RENRILIO.Rest;
using RENRILIO.Reporting;
using RENRILIO.Extensions;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace RENRILIO.Authorization.Services;

public class LoginService : RenrilioRestService, ILoginService
{
    public virtual async Task<AuthorizationResponseDto> LoginAsync<TErrorDto>(string authorizationUrl, AuthorizationRequestDto authorizationRequestDto, CancellationToken cancellationToken)
        where TErrorDto : IErrorDto
    {
        RenrilioLogger.Trace<LoginService>();
        var requestDtoJson = JsonConvert.SerializeObject(authorizationRequestDto);
        var content = new StringContent(requestDtoJson, Encoding.UTF8, "application/json");

        var response = await RestClient.SendAsync(HttpMethod.Post, authorizationUrl, content, cancellationToken);

        return await response.ReturnResultAsync<AuthorizationResponseDto, TErrorDto>();
    }
}
