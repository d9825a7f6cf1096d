/*
 * Login contract: password login typed by its error DTO, silent login, post-login access check,
 * logout, and ensuring the REST client is initialized.
 */
using System.Threading.Tasks;
using RENRILIO.Data.Dtos;

namespace Assistant.Facades
{
    public interface IAuthorizationFacade
    {
        bool IsLoggedIn { get; }

        Task EnsureRestClientInitializedAsync();

        Task LoginAsync<TErrorDto>(string login, string password) where TErrorDto : IErrorDto;

        Task<bool> LoginSilentlyAsync();

        Task<bool> ProceedAfterLoginAndCheckAccessAsync();

        Task LogoutAsync();
    }
}
