/*
 * Result of a password reset request as two strings, an id and an operation id, kept as passed.
 */
namespace Assistant.Data.Entities.Portal
{
    public class PasswordResetRequestResultEntity
    {
        public PasswordResetRequestResultEntity(string id, string operationId)
        {
            Id = id;
            OperationId = operationId;
        }

        public string Id { get; }
        public string OperationId { get; }
    }
}
