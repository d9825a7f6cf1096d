/*
 * Declares a two-step password reset: request by phone number, then confirm with phone, operation
 * id and SMS code.
 */
using System.Threading.Tasks;
using Assistant.Data.Entities.Portal;

namespace Assistant.Managers.Portal;

public interface IPortalManager
{
    Task<PasswordResetRequestResultEntity> RequestPasswordResetAsync(string phoneNumber);

    Task ConfirmPasswordResetAsync(string phoneNumber, string operationId, string smsCode);
}
