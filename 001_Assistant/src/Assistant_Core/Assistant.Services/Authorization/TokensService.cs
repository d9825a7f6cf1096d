/*
 * Exchanges a refresh token for a new authorization response by sending the token as JSON in a PUT
 * request.
 */
using Assistant.Data.Dtos;
using Assistant.Data.Dtos.Auth;
using RENRILIO.Authorization.Dto;
using RENRILIO.Extensions;
using RENRILIO.Reporting;
using RENRILIO.Rest;
using Newtonsoft.Json;
using System.Text;

namespace Assistant.Services.Authorization
{
    /// <inheritdoc cref="ITokensService"/>
    public class TokensService : RenrilioRestService, ITokensService
    {
        /// <inheritdoc />
        public async Task<AuthorizationResponseDto> RefreshAsync(string refreshToken,
            CancellationToken cancellationToken = default)
        {
            // The trace is tagged with the interface type rather than the class.
            RenrilioLogger.Trace<ITokensService>();

            var url = RestResources.Authorization.AuthRefreshUrl;
            var content = new StringContent(JsonConvert.SerializeObject(new RefreshTokenDto
            {
                RefreshToken = refreshToken,
            }), Encoding.UTF8, "application/json");
            // No device header is sent, so the token travels only in the body.
            var response = await RestClient.SendAsync(HttpMethod.Put, url, content: content, cancellationToken: cancellationToken);
            // A successful body becomes an AuthorizationResponseDto, and errors are read as
            // ErrorDto.
            return await response.ReturnResultAsync<AuthorizationResponseDto, ErrorDto>();
        }
    }
}
