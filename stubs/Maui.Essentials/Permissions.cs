// Stand-in for Microsoft.Maui.Essentials (Microsoft.Maui.ApplicationModel): Permissions and PermissionStatus.
// The device's answer is Granted unless the host or a test sets Permissions.Answer; requests are recorded
// in DeviceRequests (kind "permission").
namespace Microsoft.Maui.ApplicationModel;

public enum PermissionStatus
{
    Unknown,
    Denied,
    Disabled,
    Granted,
    Restricted,
    Limited,
}

public static class Permissions
{
    /// <summary>The device's answer for a permission (checked or requested).</summary>
    public static Func<BasePermission, PermissionStatus> Answer { get; set; } = _ => PermissionStatus.Granted;

    /// <summary>The permissions the app's manifest declares (e.g. "android.permission.CAMERA"); null: not known, all count as declared.</summary>
    public static ISet<string>? DeclaredPermissions { get; set; }

    public static Task<PermissionStatus> CheckStatusAsync<TPermission>()
        where TPermission : BasePermission, new() =>
        Task.FromResult(Answer(new TPermission()));

    public static Task<PermissionStatus> RequestAsync<TPermission>()
        where TPermission : BasePermission, new()
    {
        var permission = new TPermission();
        DeviceRequests.Record("permission", permission.ToString());
        return Task.FromResult(Answer(permission));
    }

    /// <summary>As on Android: a rationale is due once the user has denied the permission.</summary>
    public static bool ShouldShowRationale<TPermission>()
        where TPermission : BasePermission, new() =>
        Answer(new TPermission()) == PermissionStatus.Denied;

    public static bool IsDeclaredInManifest(string permission) =>
        DeclaredPermissions?.Contains(permission) ?? true;

    public abstract class BasePermission
    {
        public override string ToString() => GetType().Name;
    }

    public class Camera : BasePermission
    {
    }

    public class Flashlight : BasePermission
    {
    }

    public class LocationWhenInUse : BasePermission
    {
    }
}
