/*
 * Declares the client form operations. It reads a client's form by phone and manager, fetches
 * field definitions and location suggestions, saves edited fields, and looks up a company by a
 * numeric edrpou.
 */
using Assistant.Data.Dtos.Crm.ClientForm;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Assistant.Services.Crm;

public interface IClientFormService
{
    Task<ClientFormDto> GetClientFormAsync(string clientPhone, long managerId, CancellationToken cancellationToken);

    Task<ClientFieldsDto> GetClientFormFieldsAsync(CancellationToken cancellationToken);

    Task<ClientFormLocationsDto> GetLocationsAsync(string location, CancellationToken cancellationToken);

    /// <summary>
    /// formId is nullable, so an edit can be sent without a form id. fields maps field keys to
    /// loosely typed values.
    /// </summary>
    Task EditClientFormAsync(
        string clientPhone,
        long managerId,
        long? formId,
        Dictionary<string, object> fields,
        CancellationToken cancellationToken);

    Task<ClientFormCompanyDto> GetCompanyAsync(long edrpou, long managerId, CancellationToken cancellationToken);
}
