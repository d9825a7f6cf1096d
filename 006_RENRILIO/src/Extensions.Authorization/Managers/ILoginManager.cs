/*
 * Contract for signing in with credentials or from a stored token, reporting login state and
 * signing out; TErrorDto selects the error body type.
 */
using System.Threading.Tasks;
using RENRILIO.Data.Dtos;

namespace RENRILIO.Authorization.Managers;

public interface ILoginManager
{
    bool IsLoggedIn { get; }
    
    Task<bool> LoginSilentlyAsync();
    Task LoginAsync(string authorizationUrl, string login, string password);
    Task LoginAsync<TErrorDto>(string authorizationUrl, string login, string password)
        where TErrorDto : IErrorDto;
    
    Task LogoutAsync();
}
