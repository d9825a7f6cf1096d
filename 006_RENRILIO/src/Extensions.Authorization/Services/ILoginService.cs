/*
 * Contract for posting credentials to an authorization URL and returning the parsed response, with
 * TErrorDto naming the error body type.
 */
using System.Threading;
using System.Threading.Tasks;
using RENRILIO.Authorization.Dto;
using RENRILIO.Data.Dtos;

namespace RENRILIO.Authorization.Services;

public interface ILoginService
{
    Task<AuthorizationResponseDto> LoginAsync<TErrorDto>(string authorizationUrl, AuthorizationRequestDto authorizationRequestDto, CancellationToken cancellationToken)
        where TErrorDto : IErrorDto;
}
