/*
 * Camera specialization of the permission-denied page, supplying only its title and explanation
 * texts.
 */
using Assistant.Resources;
using RENRILIO.Permissions;
using static Microsoft.Maui.ApplicationModel.Permissions;

namespace Assistant.ViewModel.Denied;

/// <summary>
/// The Camera type argument decides which permission is rechecked on return to the foreground.
/// </summary>
public class CameraPermissionDeniedViewModel(
    IPermissionsManager permissionsManager) :
    PermissionDeniedBaseViewModel<Camera>(
        permissionsManager)
{
    public override string PermissionTitleText => Strings.CameraPermissionTitleText;

    public override string WhyWeNeedPermissionText => Strings.WhyWeNeedCameraPermissionText;
}
