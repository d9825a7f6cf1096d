/*
 * Fetches a list of departments from a caller-supplied resource path with a plain GET, reading
 * errors as ErrorDto.
 */
using Assistant.Data.Dtos;
using Assistant.Data.Dtos.Organization.Structure;
using RENRILIO.Extensions;
using RENRILIO.Reporting;
using RENRILIO.Rest;

namespace Assistant.Services.OnlineOrders.Filtering
{
    public class DepartmentsService : RenrilioLocalizableRestService, IDepartmentsService
    {
        public async Task<IList<DepartmentDto>> GetDepartmentsAsync(string resource,
            CancellationToken cancellationToken)
        {
            RenrilioLogger.Trace<ColleaguesService>();

            // No request headers or body are sent, and the resource is passed through unchanged.
            var response = await RestClient.SendAsync(HttpMethod.Get, resource, cancellationToken: cancellationToken);

            return await response.ReturnResultAsync<IList<DepartmentDto>, ErrorDto>();
        }
    }
}
