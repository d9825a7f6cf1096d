/*
 * Checks and requests a MAUI runtime permission and reports whether it ended up granted. A granted
 * status returns true at once. When the platform asks for a rationale and both a title and an
 * explanation are given, only the dialog is shown and false is returned without any request.
 * Otherwise the permission is requested and the resulting status goes to a virtual hook for that
 * status, which subclasses can override; the base hooks do nothing except for the unknown case,
 * which throws, and the denied case, which shows the dialog.
 */
using Microsoft.Maui.Devices;
using System;
using System.Threading.Tasks;
using RENRILIO.Dialog;
using RENRILIO.DeviceServices.Exceptions;
using RENRILIO.Extensions;
using RENRILIO.Reporting;
using Microsoft.Maui.ApplicationModel;
using static Microsoft.Maui.ApplicationModel.Permissions;

namespace RENRILIO.Permissions;

public class PermissionsManager : IPermissionsManager
{
	private readonly IDialog dialog;

	public PermissionsManager(IDialog dialog)
	{
		this.dialog = dialog;
	}

	public virtual async Task<bool> RequestPermissionStatusAsync<TPermission>(TPermission permission)
		where TPermission : BasePermission, new()
	{
		RenrilioLogger.Trace<PermissionsManager>(("permission", permission.ToString()));
		var isGranted = await CheckAndRequestPermissionAsync(permission);
		return isGranted;
	}

	public virtual async Task<bool> RequestPermissionStatusAsync<TPermission>(TPermission permission, string title,
		string explanation)
		where TPermission : BasePermission, new()
	{
		RenrilioLogger.Trace<PermissionsManager>(("permission", permission.ToString()));
		var isGranted = await CheckAndRequestPermissionAsync(permission, title, explanation);
		return isGranted;
	}

	public async Task<PermissionStatus> CheckPermissionStatusAsync<TPermission>()
		where TPermission : BasePermission, new() =>
		await Microsoft.Maui.ApplicationModel.Permissions.CheckStatusAsync<TPermission>();


	public void OpenAppSettings()
	{
		AppInfo.Current.ShowSettingsUI();
	}

	protected virtual async Task ShowAsync(BasePermission permission, string title, string explanation)
	{
		RenrilioLogger.Trace<PermissionsManager>(("permission", permission.ToString()));
		await dialog.ShowAsync(title, explanation, "Ок");
	}

	protected virtual void OnPermissionGranted(BasePermission permission)
	{
	}

	/// <summary>
	/// The exception is raised inside the try block of CheckAndRequestPermissionAsync, so it
	/// reaches that method's catch block before any caller.
	/// </summary>
	protected virtual void OnPermissionUnknown(BasePermission permission) =>
		throw new UnknownPermissionStatusException(
			permission?.GetType().Name +
			" permission status in unknown");

	protected virtual async Task OnPermissionDeniedAsync(BasePermission permission, string title, string explanation)
	{
		await ShowAsync(permission, title, explanation);
	}

	protected virtual void OnPermissionDisabled(BasePermission permission)
	{
	}

	protected virtual void OnPermissionRestricted(BasePermission permission)
	{
	}

	private async Task<bool> CheckAndRequestPermissionAsync<TPermission>(TPermission permission, string title = null,
		string explanation = null)
		where TPermission : BasePermission, new()
	{
		PermissionStatus status;

		try
		{
			status = await Microsoft.Maui.ApplicationModel.Permissions.CheckStatusAsync<TPermission>();

			if (status == PermissionStatus.Granted)
			{
				return true;
			}

			var shouldShowRationale = Microsoft.Maui.ApplicationModel.Permissions.ShouldShowRationale<TPermission>();

			// Both texts are required; without them a rationale case falls through to an ordinary
			// request.
			if (shouldShowRationale && title.IsNotEmpty() && explanation.IsNotEmpty())
			{
				await ShowAsync(permission, title, explanation);
				return false;
			}

			// On iOS 14 and later the request task is not simply awaited: every 50 ms the status
			// is checked again, and the loop ends once the status is no longer Unknown or the
			// request has finished.
			if (DeviceInfo.Current.Platform == DevicePlatform.iOS && DeviceInfo.Current.Version.Major >= 14)
			{
				var requestTask = Microsoft.Maui.ApplicationModel.Permissions.RequestAsync<TPermission>();

				while ((status = await Microsoft.Maui.ApplicationModel.Permissions.CheckStatusAsync<TPermission>()) is PermissionStatus.Unknown
					&& !requestTask.IsCompleted)
				{
					await Task.Delay(50);
				}

				// If polling stopped because the request finished while the status still read
				// Unknown, the request's own result is used.
				if (status is PermissionStatus.Unknown)
				{
					status = await requestTask;
				}
			} else
			{
				status = await Microsoft.Maui.ApplicationModel.Permissions.RequestAsync<TPermission>();
			}

			// Hooks run before the final comparison, so a throwing hook, as in the Unknown case,
			// skips the return below.
			await HandlePermissionAsync(permission, status, title, explanation);
		} catch (Exception e)
		{
			// Any failure, including the one from OnPermissionUnknown, is passed to
			// ThrowThenHandle; if that call returns, the result is false.
			e.ThrowThenHandle<PermissionsManager>();
			return false;
		}

		return status == PermissionStatus.Granted;
	}

	private async Task HandlePermissionAsync(BasePermission permission, PermissionStatus status, string title = null,
		string explanation = null)
	{
#pragma warning disable IDE0010
		switch (status)
		{
			case PermissionStatus.Granted:
				OnPermissionGranted(permission);
				break;

			case PermissionStatus.Unknown:
				OnPermissionUnknown(permission);
				break;

			case PermissionStatus.Denied:
				// A denial without a title or an explanation is left silent.
				if (title.IsNotEmpty() && explanation.IsNotEmpty())
				{
					await OnPermissionDeniedAsync(permission, title, explanation);
				}

				break;

			case PermissionStatus.Disabled:
				OnPermissionDisabled(permission);
				break;

			case PermissionStatus.Restricted:
				OnPermissionRestricted(permission);
				break;
		}
#pragma warning restore IDE0010
	}
}
