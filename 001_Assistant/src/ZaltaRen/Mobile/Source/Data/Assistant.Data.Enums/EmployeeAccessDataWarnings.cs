/*
 * Lists missing profile and role warnings. Values start at 1, so default 0 matches no member.
 */
namespace Assistant.Data.Enums;

public enum EmployeeAccessDataWarnings
{
    NoPotamusProfile = 1,

    NoPortalRole = 2,

    NoUnitRole = 3

}
