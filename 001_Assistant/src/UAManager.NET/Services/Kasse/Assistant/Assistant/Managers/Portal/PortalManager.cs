/*
 * Runs a two-step password reset by phone number through the portal service. The first call sends
 * the phone number and maps the service reply into a result entity. The second call sends the
 * phone number, an operation id and the SMS code, and returns nothing. Both calls log a trace
 * entry, build a request DTO and pass the connectivity service's internet-connection cancellation
 * token.
 */
using System.Threading.Tasks;
using Assistant.Data.Dtos.Sys.Portal;
using Assistant.Data.Entities.Portal;
using Assistant.Mappers.Portal;
using Assistant.Services.Portal;
using RENRILIO.Platform;
using RENRILIO.Reporting;

namespace Assistant.Managers.Portal
{
	public class PortalManager : IPortalManager
	{
		readonly IPortalService _portalService;
		readonly IConnectivityService _connectivityService;

		public PortalManager(IPortalService portalService, IConnectivityService connectivityService)
		{
			_portalService = portalService;
			_connectivityService = connectivityService;
		}

		public async Task<PasswordResetRequestResultEntity> RequestPasswordResetAsync(string phoneNumber)
		{
			RenrilioLogger.Trace<PortalManager>(nameof(RequestPasswordResetAsync));

			var result = await _portalService.RequestPasswordResetAsync(
				new PasswordResetPhoneRequestDto
				{
					PhoneNumber = phoneNumber
				},
				_connectivityService.InternetConnectionCancellationToken);

			// The mapper turns the raw service reply into the entity returned to callers, so
			// callers never handle the DTO.
			return PasswordResetMapper.Map(result);
		}

		public async Task ConfirmPasswordResetAsync(string phoneNumber, string operationId, string smsCode)
		{
			RenrilioLogger.Trace<PortalManager>(nameof(ConfirmPasswordResetAsync));

			// Nothing is returned or mapped, so callers only learn of failure through whatever the
			// awaited service call throws.
			await _portalService.ConfirmPasswordResetAsync(
				new PasswordResetConfirmationRequestDto
				{
					PhoneNumber = phoneNumber,
					OperationId = operationId,
					Code = smsCode
				},
				_connectivityService.InternetConnectionCancellationToken);
		}
	}
}
