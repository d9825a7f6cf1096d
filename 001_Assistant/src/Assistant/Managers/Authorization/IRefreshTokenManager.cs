/*
 * Declares storage and renewal of authorization responses: save one, read it back, remove it, and
 * refresh asynchronously.
 */
using System.Threading.Tasks;
using RENRILIO.Authorization.Dto;

namespace Assistant.Managers.Authorization;

public interface IRefreshTokenManager
{
    Task SaveAsync(AuthorizationResponseDto dto);

    void RemoveToken();

    Task<AuthorizationResponseDto> GetAsync();

    Task RefreshAsync();
}
