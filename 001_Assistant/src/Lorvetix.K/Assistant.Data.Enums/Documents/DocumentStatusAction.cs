/*
 * Four actions that can change a document's status.
 */
namespace Assistant.Data.Enums.Documents;

public enum DocumentStatusAction
{
    Roll,
    Unroll,
    Delete,
    Recover
}
