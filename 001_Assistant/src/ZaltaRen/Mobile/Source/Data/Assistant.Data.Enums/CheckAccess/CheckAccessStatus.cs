/*
 * Gives the result of an access check. None is the default before any decision.
 */
namespace Assistant.Data.Enums.CheckAccess;

public enum CheckAccessStatus
{
    None,
    Allow,
    Deny
}
