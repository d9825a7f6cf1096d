/*
 * Lists the root navigation tabs. Four of the tabs carry the user permission they depend on. More
 * and Totp carry no permission attribute, so any permission check that reads the attribute finds
 * nothing for them.
 */
using Assistant.Attributes;
using Assistant.Data.Entities.User;

namespace Assistant.Data.Application.Tabs;

public enum RootTab
{
    [UserAccessPermissionUsage(UserAccessPermission.ScannerHistoryReadwrite)]
    Scan,
    [UserAccessPermissionUsage(UserAccessPermission.DocumentWrite)]
    Cart,
    [UserAccessPermissionUsage(UserAccessPermission.DocumentRead)]
    Documents,
    [UserAccessPermissionUsage(UserAccessPermission.OnlineOrderRead)]
    OnlineOrders,
    More,
    Totp
}
