/*
 * Extends the base login contract with a login-and-password sign-in whose generic error type must
 * implement IErrorDto.
 */
using System.Threading.Tasks;
using RENRILIO.Data.Dtos;
using RENRILIO.Authorization.Dto;
using RENRILIO.Authorization.Managers;

namespace Assistant.Managers.Authorization;

public interface IAssistantLoginManager : ILoginManager
{
    Task<AuthorizationResponseDto> LoginAsync<TErrorDto>(string login, string password)
        where TErrorDto : IErrorDto;
}
