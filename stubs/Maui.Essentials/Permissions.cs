// Stand-in for Microsoft.Maui.Essentials (Microsoft.Maui.ApplicationModel): Permissions and PermissionStatus.
// The device's answer is Granted unless the host or a test sets Permissions.Answer; a grant is kept for the install,
// and only a request the user must answer is recorded in DeviceRequests (kind "permission").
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

    /// <summary>The permissions the user has granted the app: Android keeps them for the install (its data folder here).</summary>
    private static readonly Microsoft.Maui.Storage.KeyValueFile granted = new("permissions.json", ownerOnly: false);

    /// <summary>As on Android: a permission not granted yet is Denied until the user grants it.</summary>
    public static Task<PermissionStatus> CheckStatusAsync<TPermission>()
        where TPermission : BasePermission, new()
    {
        var permission = new TPermission();
        var answer = Answer(permission);
        return Task.FromResult(answer == PermissionStatus.Granted && !granted.TryGet(permission.ToString(), out _) ? PermissionStatus.Denied : answer);
    }

    /// <summary>As Essentials does: a granted permission answers at once; otherwise the user is asked (and a grant is kept).</summary>
    public static async Task<PermissionStatus> RequestAsync<TPermission>()
        where TPermission : BasePermission, new()
    {
        if (await CheckStatusAsync<TPermission>() == PermissionStatus.Granted)
            return PermissionStatus.Granted;
        var permission = new TPermission();
        DeviceRequests.Record("permission", permission.ToString());
        var answer = Answer(permission);
        if (answer == PermissionStatus.Granted)
            granted.Set(permission.ToString(), "granted");
        return answer;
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
