/*
 * Declares a two-step password reset: a phone-based request that returns a result DTO, then a
 * confirmation that returns nothing.
 */
using System.Threading;
using System.Threading.Tasks;
using Assistant.Data.Dtos.Sys.Portal;

namespace Assistant.Services.Portal;

public interface IPortalService
{
    Task<PasswordResetRequestResultDto> RequestPasswordResetAsync(
        PasswordResetPhoneRequestDto requestDto,
        CancellationToken cancellationToken);

    Task ConfirmPasswordResetAsync(PasswordResetConfirmationRequestDto requestDto, CancellationToken cancellationToken);
}
