/*
 * Attribute that records the user access permission value passed at construction, for reading back
 * through reflection.
 */
using Assistant.Data.Entities.User;

namespace Assistant.Attributes
{
    /// <summary>
    /// Limited to fields, so putting it on a type, property or method fails to compile.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class UserAccessPermissionUsageAttribute : System.Attribute
    {
        public UserAccessPermissionUsageAttribute(UserAccessPermission userAccessPermissions)
        {
            UserAccessPermissions = userAccessPermissions;
        }

        public UserAccessPermission UserAccessPermissions { get; }
    }
}
