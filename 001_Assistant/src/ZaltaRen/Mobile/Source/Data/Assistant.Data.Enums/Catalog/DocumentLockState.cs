/*
 * Gives the lock state of a document. Unlocked is value 0.
 */
namespace Assistant.Data.Enums.Catalog;

public enum DocumentLockState
{
    Unlocked,
    Locked
}
