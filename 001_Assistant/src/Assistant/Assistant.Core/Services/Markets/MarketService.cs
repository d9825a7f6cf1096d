/*
 * Loads markets from the server in the app's current language: all markets, the markets for a
 * location, or the market closest to a location. Each method asks AppHelper for the language and
 * builds the URL from it. It then sends a GET without extra headers and reads the body with
 * ErrorDto as the error type.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Assistant.Data.Dtos;
using Assistant.Data.Dtos.Organization.Structure;
using Assistant.Data.Enums;
using Assistant.Common;
using Assistant.Extensions;
using RENRILIO.Extensions;
using RENRILIO.Reporting;
using RENRILIO.Rest;

namespace Assistant.Services
{
	public class MarketService : RenrilioLocalizableRestService, IMarketService
	{
		public async Task<IList<MarketDto>> GetMarketsAsync(CancellationToken cancellationToken = default)
		{
			RenrilioLogger.Trace<MarketService>(nameof(GetMarketsAsync));

			var language = AppHelper.GetCurrentLanguage();
			string resourceUrl = RestResources.Markets.Get(language);

			return await (await RestClient.SendAsync(HttpMethod.Get, resourceUrl, cancellationToken: cancellationToken))
				.ReturnResultAsync<IList<MarketDto>, ErrorDto>();
		}

		public async Task<IList<MarketDto>> GetMarketsAsync(double longitude, double latitude, CancellationToken cancellationToken = default)
		{
			RenrilioLogger.Trace<MarketService>(nameof(GetMarketsAsync));

			var language = AppHelper.GetCurrentLanguage();
			// The URL that holds coordinates is passed through
			// ToInvariantCultureStringPresentation; the plain list URL carries no coordinates and
			// is not. In every call here, longitude comes before latitude.
			var resourceUrl = RestResources.Markets.GetAccordingToLocation(longitude, latitude, language).ToInvariantCultureStringPresentation();

			return await (await RestClient.SendAsync(HttpMethod.Get, resourceUrl, cancellationToken: cancellationToken))
				.ReturnResultAsync<IList<MarketDto>, ErrorDto>();
		}

		public async Task<MarketDto> GetClosestMarketAsync(double longitude, double latitude, CancellationToken cancellationToken = default)
		{
			RenrilioLogger.Trace<MarketService>(nameof(GetClosestMarketAsync));

			var language = AppHelper.GetCurrentLanguage();
			// The URL is handled the same way as for the location list, but the body is read as a
			// single MarketDto.
			var resourceUrl = RestResources.Markets.GetClosest(longitude, latitude, language).ToInvariantCultureStringPresentation();

			return await (await RestClient.SendAsync(HttpMethod.Get, resourceUrl, cancellationToken: cancellationToken))
				.ReturnResultAsync<MarketDto, ErrorDto>();
		}
	}
}
