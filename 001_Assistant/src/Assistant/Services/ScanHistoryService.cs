/*
 * Reads and clears product scan history through the REST client. One call fetches a page of
 * entries localized to the current app language, and two DELETE calls remove either one entry or
 * the whole history. Failures on the delete calls go to ReturnApiExceptionAsync with ErrorDto,
 * while the read leaves both outcomes to ReturnResultAsync.
 */
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Assistant.Common;
using Assistant.Data.Dtos;
using Assistant.Data.Dtos.Assortment.ScanHistories;
using RENRILIO.Data.Dtos.Paging;
using RENRILIO.Extensions;
using RENRILIO.Reporting;
using RENRILIO.Rest;

namespace Assistant.Services
{
    public class ScanHistoryService : RenrilioLocalizableRestService, IScanHistoryService
    {
        public async Task<PaginatedDataDto<FullHistoryProductDto>> GetScanHistoryAsync(int page, int limit, CancellationToken cancellationToken)
        {
            RenrilioLogger.Trace<ScanHistoryService>();

            var uri = RestResources.Assortments.ScanHistory.Get(AppHelper.GetCurrentLanguage(), page, limit);
            // There is no status check here: the response goes straight to ReturnResultAsync,
            // which receives ErrorDto as the type for a failed body.
            var resultResponse = await RestClient.SendAsync(HttpMethod.Get, uri, cancellationToken: cancellationToken);

            return await resultResponse.ReturnResultAsync<PaginatedDataDto<FullHistoryProductDto>, ErrorDto>();
        }

        public async Task RemoveProductFromHistoryAsync(long itemHistoryId, CancellationToken cancellationToken)
        {
            // Logs the entry id as a name/value pair, and passes memberName explicitly so the
            // trace carries this method's name.
            RenrilioLogger.Trace<ScanHistoryService>(("itemHistoryId", itemHistoryId.ToString()), memberName: nameof(RemoveProductFromHistoryAsync));

            var uri = RestResources.Assortments.ScanHistory.DeleteById(itemHistoryId);
            var resultResponse = await RestClient.SendAsync(HttpMethod.Delete, uri, cancellationToken: cancellationToken);

            if (!resultResponse.IsSuccessStatusCode)
            {
                await resultResponse.ReturnApiExceptionAsync<ErrorDto>();
            }
        }

        public async Task RemoveAllProductsFromHistoryAsync(CancellationToken cancellationToken)
        {
            RenrilioLogger.Trace<ScanHistoryService>();

            var uri = RestResources.Assortments.ScanHistory.DeleteAll;
            // Uses a fixed resource with no id, so the call covers every entry at once, unlike
            // DeleteById above.
            var resultResponse = await RestClient.SendAsync(HttpMethod.Delete, uri, cancellationToken: cancellationToken);

            if (!resultResponse.IsSuccessStatusCode)
            {
                await resultResponse.ReturnApiExceptionAsync<ErrorDto>();
            }
        }
    }
}
