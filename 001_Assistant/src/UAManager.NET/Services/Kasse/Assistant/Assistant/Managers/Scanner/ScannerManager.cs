/*
 * Sends a scanned bar or vendor code to the scanner service and maps the reply into a scan output
 * entity. Every request carries the current user's market id, the history flag and a filter of
 * entity types. It also carries good-specific flags, which the two shortcut methods always set to
 * true. The user context supplies the market id and the connectivity service supplies the
 * cancellation token.
 */
using System.Threading.Tasks;
using Assistant.Data.Dtos.Scanner;
using Assistant.Data.Entities.Scanner;
using Assistant.Data.Enums.Scanner;
using Assistant.Mappers.Scanner;
using Assistant.Services.Scanner;
using RENRILIO.Platform;

namespace Assistant.Managers.Scanner
{
	public class ScannerManager : IScannerManager
	{
		readonly IScannerService _scannerService;
		readonly IConnectivityService _connectivityService;
		readonly IUserContext _userContext;

		public ScannerManager(IScannerService scannerService, IConnectivityService connectivityService, IUserContext userContext)
		{
			_scannerService = scannerService;
			_connectivityService = connectivityService;
			_userContext = userContext;
		}

		public Task<ScanOutputEntity> ScanAllAsync(ScanResultEntity scanResult, bool writeToHistory)
		{
			// A null type array is placed in the request as is, so this call sets no entity-type
			// filter.
			return ScanAsync(scanResult, null, writeToHistory, true, true);
		}

		public async Task<ScanGoodOutputEntity> ScanGoodAsync(ScanResultEntity scanResult, bool writeToHistory)
		{
			// The `as` cast gives null when the mapped output is not a ScanGoodOutputEntity, so
			// callers must check for null instead of catching a cast error.
			return await ScanAsync(scanResult, new[] { ScanEntityType.Good }, writeToHistory, true, true) as ScanGoodOutputEntity;
		}

		public async Task<ScanOutputEntity> ScanAsync(ScanResultEntity scanResult, ScanEntityType[] entityTypes, bool writeToHistory, bool allowAut, bool alwaysReturnMain)
		{
			// GetCurrentUserAsync(false) reuses the cached or stored user and only asks the server
			// when neither exists.
			var marketId = (await _userContext.GetCurrentUserAsync(false)).MarketId;

			var request = new ScanRequestDto
			{
				BarOrVendorCode = scanResult.Code,
				MarketId = marketId,
				WriteToHistory = writeToHistory,
				EntityTypes = entityTypes,
				AdditionalParameters = new ScanAdditionalParametersDto
				{
					Good = new ScanGoodParametersDto
					{
						AllowAut = allowAut,
						AlwaysReturnMain = alwaysReturnMain
					}
				}
			};

			var response = await _scannerService.ScanAsync(request, _connectivityService.InternetConnectionCancellationToken);
			return response.Map();
		}
	}
}
