/*
 * Contract for saving, loading and removing the authorization token, and for checking whether one
 * is held.
 */
using System.Threading.Tasks;

namespace RENRILIO.Authorization.Managers;

public interface ITokenManager
{
    bool IsAuthorizationTokenEmpty { get; }
    Task SaveAuthorizationTokenAsync(string token, string tokenType);
    Task<AuthorizationToken> GetAuthorizationTokenAsync();
    void RemoveAuthorizationToken();
}
