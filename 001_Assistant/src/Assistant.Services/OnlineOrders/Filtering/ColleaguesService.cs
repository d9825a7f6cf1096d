/*
 * Fetches a page of colleagues from a resource path the caller chooses, reading the body as
 * paginated employee containers with ErrorDto as the error shape.
 */
using Assistant.Data.Dtos;
using Assistant.Data.Dtos.Sys.Profiles;
using RENRILIO.Data.Dtos.Paging;
using RENRILIO.Extensions;
using RENRILIO.Reporting;
using RENRILIO.Rest;

namespace Assistant.Services.OnlineOrders.Filtering
{
    /// <inheritdoc />
    public class ColleaguesService : RenrilioLocalizableRestService, IColleaguesService
    {
        /// <inheritdoc />
        public async Task<PaginatedDataDto<EmployeeContainerDto>> GetColleaguesAsync(string resource, CancellationToken cancellationToken)
        {
            RenrilioLogger.Trace<ColleaguesService>();

            // The resource string is used as the request path as given, and no headers or body are
            // added.
            var response = await RestClient.SendAsync(HttpMethod.Get, resource, cancellationToken: cancellationToken);

            return await response.ReturnResultAsync<PaginatedDataDto<EmployeeContainerDto>, ErrorDto>();
        }
    }
}
