/*
 * Declares client form operations keyed by client phone and manager id: reading the form, reading
 * field definitions, searching locations and editing fields. It also looks up a company by a
 * numeric edrpou and manager. EditClientFormAsync accepts a nullable formId.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Assistant.Data.Entities.Crm.ClientForm;
using Assistant.Data.Entities.Crm.ClientForm.Create;
using Assistant.Data.Entities.Crm.ClientForm.Fields;

namespace Assistant.Managers.ClientForm;

public interface IClientFormManager
{
    Task<ClientFormRootEntity> GetClientFormAsync(string clientPhone, long managerId);

    Task<ClientFormFieldsRootEntity> GetClientFormFieldsAsync();

    Task<List<ClientFormLocationEntity>> GetLocationsAsync(string location);

    Task EditClientFormAsync(
        string clientPhone, 
        long managerId, 
        long? formId, 
        IEnumerable<ClientFormRequestBodyFieldsEntity> fields);

    Task<ClientFormCompanyEntity> GetClientFormCompanyAsync(long edrpou, long managerId);
}
