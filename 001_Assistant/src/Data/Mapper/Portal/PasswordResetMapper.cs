/*
 * Turns a password reset request result DTO into its entity, keeping the id and operation id.
 */
using Assistant.Data.Dtos.Sys.Portal;
using Assistant.Data.Entities.Portal;

namespace Assistant.Mappers.Portal
{
    public static class PasswordResetMapper
    {
        public static PasswordResetRequestResultEntity Map(this PasswordResetRequestResultDto dto) => new (dto.Id, dto.OperationId);
    }
}
