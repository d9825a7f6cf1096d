/*
 * Talks to the CRM client-form endpoints: it loads a client's form, its field definitions,
 * location suggestions and company data, and saves edited fields. Every call is a POST, with
 * parameters serialized into a JSON request DTO instead of the URL. Every response is read with
 * CrmErrorDto as the error shape rather than ErrorDto, and no device header is attached to any
 * request.
 */
using RENRILIO.Reporting;
using RENRILIO.Rest;
using Newtonsoft.Json;
using System.Text;
using Assistant.Data.Dtos.Crm;
using Assistant.Data.Dtos.Crm.ClientForm;
using Assistant.Data.Dtos.Crm.ClientForm.Create;
using RENRILIO.Extensions;

namespace Assistant.Services.Crm
{
    public class ClientFormService : RenrilioRestService, IClientFormService
    {
        public async Task<ClientFormDto> GetClientFormAsync(
            string clientPhone,
            long managerId,
            CancellationToken cancellationToken)
        {
            RenrilioLogger.Trace<ClientFormService>();

            var url = RestResources.Crm.ClientForm.GetClientForm;
            // The phone and the manager id both travel in the POST body, so the form is looked up
            // by the pair.
            var requestContent = new StringContent(JsonConvert.SerializeObject(new ClientFormRequestDto(clientPhone, managerId)),
                Encoding.UTF8, "application/json");
            
            var response = await RestClient.SendAsync(HttpMethod.Post, url, requestContent, cancellationToken);
            return await response.ReturnResultAsync<ClientFormDto, CrmErrorDto>();
        }

        public async Task<ClientFieldsDto> GetClientFormFieldsAsync(CancellationToken cancellationToken)
        {
            RenrilioLogger.Trace<ClientFormService>();

            var url = RestResources.Crm.ClientForm.GetClientFormFields;
            // A POST with no body, because the field definitions take no input from the caller.
            var response = await RestClient.SendAsync(HttpMethod.Post, url, cancellationToken: cancellationToken);
            return await response.ReturnResultAsync<ClientFieldsDto, CrmErrorDto>();
        }
        
        public async Task<ClientFormLocationsDto> GetLocationsAsync(string location, CancellationToken cancellationToken)
        {
            RenrilioLogger.Trace<ClientFormService>();

            var url = RestResources.Crm.ClientForm.GetClientFormLocations;
            // The location text is wrapped in a request DTO and sent in the body.
            var requestContent = new StringContent(JsonConvert.SerializeObject(new ClientFormLocationRequestDto(location)),
                Encoding.UTF8, "application/json");
            
            var response = await RestClient.SendAsync(HttpMethod.Post, url, requestContent, cancellationToken);
            return await response.ReturnResultAsync<ClientFormLocationsDto, CrmErrorDto>();
        }
        
        /// <summary>
        /// Saves edited fields for a client. The formId may be null and is placed in the body as
        /// given, with the fields dictionary serialized next to it.
        /// </summary>
        public async Task EditClientFormAsync(
            string clientPhone,
            long managerId,
            long? formId,
            Dictionary<string, object> fields,
            CancellationToken cancellationToken)
        {
            RenrilioLogger.Trace<ClientFormService>();

            var url = RestResources.Crm.ClientForm.EditClientForm;
            var requestContent = new StringContent(JsonConvert.SerializeObject(new ClientFormRequestBodyDto(clientPhone, managerId, formId, fields)),
                Encoding.UTF8, "application/json");
            
            var response = await RestClient.SendAsync(HttpMethod.Post, url, requestContent, cancellationToken);
            // The response goes through ReturnResultAsync so the CrmErrorDto error handling
            // applies. The deserialized value is then discarded, and the method returns nothing.
            await response.ReturnResultAsync<CrmRootDto<object>, CrmErrorDto>();
        }

        public async Task<ClientFormCompanyDto> GetCompanyAsync(
            long edrpou,
            long managerId,
            CancellationToken cancellationToken)
        {
            RenrilioLogger.Trace<ClientFormService>();

            var url = RestResources.Crm.ClientForm.GetClientFormCompany;
            // The company lookup sends both the numeric edrpou and the manager id in the body.
            var requestContent = new StringContent(JsonConvert.SerializeObject(new ClientFormCompanyRequestDto(edrpou, managerId)),
                Encoding.UTF8, "application/json");
            
            var response = await RestClient.SendAsync(HttpMethod.Post, url, requestContent, cancellationToken);
            return await response.ReturnResultAsync<ClientFormCompanyDto, CrmErrorDto>();
        }
    }
}
