/*
 * Fetches the price label formats available to a company and posts the user's preferred selection
 * back to the server. Both methods trace their input, take a path from
 * RestResources.Assortments.PriceLabels and send it through the inherited RestClient. The read
 * deserializes a list of PriceLabelFormatDto, while the save only checks that the response
 * succeeded and returns nothing.
 */
using System.Net.Http.Headers;
using System.Text;
using Assistant.Data.Dtos;
using Assistant.Data.Dtos.Assortment.PriceLabels;
using RENRILIO.Extensions;
using RENRILIO.Reporting;
using RENRILIO.Rest;
using Newtonsoft.Json;

namespace Assistant.Services;

public class PriceTagFormatsService : RenrilioRestService, IPriceTagFormatsService
{
    public async Task<IList<PriceLabelFormatDto>> GetAllFormatsAsync(long companyId, CancellationToken cancellationToken = default)
    {
        RenrilioLogger.Trace<PriceTagFormatsService>(("companyId", companyId.ToString()));

        var url = RestResources.Assortments.PriceLabels.Get(companyId);
        var response = await RestClient.SendAsync(HttpMethod.Get, url, cancellationToken: cancellationToken);
        var responsePriceTagFormats = await response.ReturnResultAsync<IList<PriceLabelFormatDto>, ErrorDto>();

        return responsePriceTagFormats;
    }

    public async Task SavePreferredPriceTagFormatsAsync(IEnumerable<long> selectedPriceTagsIds,
        CancellationToken cancellationToken = default)
    {
        RenrilioLogger.Trace<PriceTagFormatsService>((nameof(selectedPriceTagsIds), string.Join(',', selectedPriceTagsIds)));

        // The IDs go out as a bare JSON array, so IDs 3 and 8 become the body [3,8].
        using var jsonContent = new StringContent(JsonConvert.SerializeObject(selectedPriceTagsIds), Encoding.UTF8,
            "application/json");

        var url = RestResources.Assortments.PriceLabels.SetPreferred;
        var response =
            await RestClient.SendAsync(HttpMethod.Post, url, jsonContent, cancellationToken);

        response.EnsureSuccessResponse();
    }
}
