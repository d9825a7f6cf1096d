/*
 * Carries a user's nullable access permission, an at-work flag and optional warnings, exposing the
 * permission to JSON as a plain integer instead of the ignored enum property.
 */
using Assistant.Data.Enums;
using Newtonsoft.Json;

namespace Assistant.Data.Entities.User;

public class UserAccessPermissionEntity
{
    #region Properties

    [JsonIgnore]
    public UserAccessPermission? UserAccessPermissions { get; private set; }

    public bool IsAtWork { get; set; }

    public EmployeeAccessDataWarnings[] AccessDataWarnings { get; set; }

    /// <summary>
    /// The getter maps a null permission to 0; the setter casts back, so a 0 read from JSON becomes
    /// the enum value 0, not null.
    /// </summary>
    public int SerializeReadyPermission
    {
        get => UserAccessPermissions == null ? 0 : (int)UserAccessPermissions;
        set => UserAccessPermissions = (UserAccessPermission)value;
    }

    #endregion

    #region Constructor

    public UserAccessPermissionEntity(UserAccessPermission? userAccessPermissions, bool isAtWork, EmployeeAccessDataWarnings[] accessDataWarnings = null)
    {
        UserAccessPermissions = userAccessPermissions;
        IsAtWork = isAtWork;
        AccessDataWarnings = accessDataWarnings;
    }

    #endregion
}
