/*
 * A contract for checking the status of any MAUI permission type and for opening the app's
 * settings screen.
 */
using System.Threading.Tasks;
using Microsoft.Maui.ApplicationModel;
using static Microsoft.Maui.ApplicationModel.Permissions;

namespace RENRILIO.Permissions;

public interface IPermissionsManager
{
	Task<PermissionStatus> CheckPermissionStatusAsync<TPermission>()
		where TPermission : BasePermission, new();

	void OpenAppSettings();
}
