/*
 * Role data: a map from string keys to nullable permissions, an at-work flag and an array of
 * access warnings, all settable after construction.
 */
using System.Collections.Generic;
using Assistant.Data.Entities.User;
using Assistant.Data.Enums;

namespace Assistant.Data.Entities.Roles
{
    public class RolesEntity
    {
        public RolesEntity(Dictionary<string, UserAccessPermission?> rolesPermissionsMapping, bool isAtWork,
            EmployeeAccessDataWarnings[] accessDataWarnings)
        {
            RolesPermissionsMapping = rolesPermissionsMapping;
            IsAtWork = isAtWork;
            AccessDataWarnings = accessDataWarnings;
        }

        /// <summary>
        /// A key can map to null, so a lookup has to tell a missing key apart from a present key
        /// with no permission value.
        /// </summary>
        public Dictionary<string, UserAccessPermission?> RolesPermissionsMapping { get; set; }

        public bool IsAtWork { get; set; }

        public EmployeeAccessDataWarnings[] AccessDataWarnings { get; set; }
    }
}
