/*
 * Holds the authorization token in memory and mirrors it in secure storage under one key, in the
 * token's string form. Reads load from storage only when nothing is cached, so after a save or the
 * first load every read returns the cached instance until RemoveAuthorizationToken clears both.
 */
using System.Threading.Tasks;
using RENRILIO.DeviceServices.Managers;
using RENRILIO.Reporting;

namespace RENRILIO.Authorization.Managers;

public class TokenManager : ITokenManager
{
    private const string AuthorizationTokenKey = "authorization_token";

    private readonly ISecureStorage secureStorage;

    private AuthorizationToken authorizationToken;

    public TokenManager(ISecureStorage secureStorage)
    {
        this.secureStorage = secureStorage;
    }
    
    /// <summary>
    /// A null cache counts as empty, so before the first load this is true even if storage holds a
    /// token.
    /// </summary>
    public bool IsAuthorizationTokenEmpty => authorizationToken?.IsEmpty ?? true;

    public async Task SaveAuthorizationTokenAsync(string token, string tokenType)
    {
        RenrilioLogger.Trace<TokenManager>();
        
        authorizationToken = new AuthorizationToken(token, tokenType);
        await secureStorage.SetAsync(AuthorizationTokenKey, authorizationToken.ToString());
    }

    public async Task<AuthorizationToken> GetAuthorizationTokenAsync()
    {
        RenrilioLogger.Trace<TokenManager>();
        
        if (authorizationToken == null)
        {
            var tokenString = await secureStorage.GetAsync(AuthorizationTokenKey);
            authorizationToken = AuthorizationToken.Create(tokenString);
        }

        return authorizationToken;
    }

    public void RemoveAuthorizationToken()
    {
        RenrilioLogger.Trace<TokenManager>();
        
        authorizationToken = null;
        secureStorage.Remove(AuthorizationTokenKey);
    }
}
