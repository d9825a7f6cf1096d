/*
 * Requests camera permission and then, if it is declared in the manifest, flashlight permission.
 * Returns true only when camera is granted and flashlight is either granted or undeclared; a
 * camera refusal returns false without asking for flashlight.
 */
using Android;
using Microsoft.Maui.ApplicationModel;

namespace Assistant.Droid.Common.Scanner;

public static class PermissionsHandler
{
    public static async Task<bool> RequestPermissionsAsync()
    {
        var isCameraPermissionGranted = await Permissions.RequestAsync<Permissions.Camera>() == PermissionStatus.Granted;

        if (!isCameraPermissionGranted)
        {
            return false;
        }

        if (Permissions.IsDeclaredInManifest(Manifest.Permission.Flashlight))
        {
            var isFlashlightPermissionGranted = await Permissions.RequestAsync<Permissions.Flashlight>() == PermissionStatus.Granted;

            if (!isFlashlightPermissionGranted)
            {
                return false;
            }
        }

        return true;
    }
}
