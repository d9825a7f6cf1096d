/*
 * Declares exchanging a refresh token for a fresh authorization response, cancellable through an
 * optional token.
 */
using RENRILIO.Authorization.Dto;
using System.Threading;
using System.Threading.Tasks;

namespace Assistant.Services.Authorization;

public interface ITokensService
{
    Task<AuthorizationResponseDto> RefreshAsync(string refreshToken, CancellationToken cancellationToken = default);
}
