/*
 * Wraps the client-form service for the CRM screens: each call forwards its arguments and the
 * connectivity service's cancellation token, maps the raw reply to an entity, and turns a
 * non-success reply into an app exception. A mapped entity whose Status is Success is returned;
 * any other status throws. Form and field lookups throw with generic text, location lookups throw
 * a location-specific exception, and company lookups throw with company-not-found text. Edits
 * return nothing and instead convert API errors into a validation exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Assistant.Data.Dtos.Crm;
using Assistant.Data.Entities.Crm;
using Assistant.Data.Entities.Crm.ClientForm;
using Assistant.Data.Entities.Crm.ClientForm.Create;
using Assistant.Exceptions;
using Assistant.Mappers.Crm;
using Assistant.Services.Crm;
using RENRILIO.Exceptions;
using RENRILIO.Extensions;
using RENRILIO.Platform;
using RENRILIO.Reporting;
using Assistant.Data.Entities.Crm.ClientForm.Fields;
using Assistant.Resources;

namespace Assistant.Managers.ClientForm;

public class ClientFormManager : IClientFormManager
{
    private readonly IClientFormService _clientFormService;
    private readonly IConnectivityService _connectivityService;

    public ClientFormManager(IClientFormService clientFormService, IConnectivityService connectivityService)
    {
        _clientFormService = clientFormService;
        _connectivityService = connectivityService;
    }

    /// <summary>
    /// The whole root entity is returned, not just its Data, so callers also get the status.
    /// </summary>
    public async Task<ClientFormRootEntity> GetClientFormAsync(string clientPhone, long managerId)
    {
        var rawData = await _clientFormService.GetClientFormAsync(clientPhone, managerId, _connectivityService.InternetConnectionCancellationToken);
        var result = ClientFormMapper.Map(rawData);

        if (result.Status == CrmResponseStatus.Success)
        {
            return result;
        }

        var exception = new CrmUserClientFormNotFoundException(Strings.UnknownExceptionErrorText);
        throw exception;
    }

    public async Task<ClientFormFieldsRootEntity> GetClientFormFieldsAsync()
    {
        var rawData = await _clientFormService.GetClientFormFieldsAsync(_connectivityService.InternetConnectionCancellationToken);
        var result = ClientEditFormMapper.Map(rawData);

        if (result.Status == CrmResponseStatus.Success)
        {
            return result;
        }

        var exception = new CrmUserClientFormNotFoundException(Strings.UnknownExceptionErrorText);
        throw exception;
    }

    /// <summary>
    /// On success only the mapped Data list is returned; the status wrapper is dropped.
    /// </summary>
    public async Task<List<ClientFormLocationEntity>> GetLocationsAsync(string location)
    {
        var rawData = await _clientFormService.GetLocationsAsync(location, _connectivityService.InternetConnectionCancellationToken);
        var result = ClientFormLocationsMapper.Map(rawData);

        if (result.Status == CrmResponseStatus.Success)
        {
            return result.Data;
        }

        var exception = new CrmUserClientLocationException(Strings.UnknownExceptionErrorText);
        throw exception;
    }

    /// <summary>
    /// Only ApiException is caught and rethrown as CrmEditClientFormValidationException. Any other
    /// failure reaches the caller unchanged.
    /// </summary>
    public async Task EditClientFormAsync(string clientPhone, long managerId, long? formId, IEnumerable<ClientFormRequestBodyFieldsEntity> fields)
    {
        try
        {
            // Fields are keyed by Code with Id boxed as the value. ToDictionary throws
            // ArgumentException if two fields share a Code, and that exception is not caught
            // below.
            var fieldsDictionary = fields.ToDictionary<ClientFormRequestBodyFieldsEntity, string, object>(fieldEntity => fieldEntity.Code, fieldEntity => fieldEntity.Id);

            await _clientFormService.EditClientFormAsync(clientPhone, managerId, formId, fieldsDictionary, _connectivityService.InternetConnectionCancellationToken);
        }
        catch (ApiException e)
        {
            var message = e.Message;

            // When the error body is a CrmErrorDto with messages, they replace e.Message, one per
            // line. For example, messages "A" and "B" give "A\nB\n" with a trailing line break.
            // Otherwise the exception's own message is kept.
            if (e.Error is CrmErrorDto errorDto && errorDto.Message is not null && errorDto.Message.IsNotEmpty())
            {
                var messageBuilder = new StringBuilder();

                foreach (var error in errorDto.Message)
                {
                    messageBuilder.AppendLine(error);
                }

                message = messageBuilder.ToString();
            }

            var exception = new CrmEditClientFormValidationException(message);
            throw exception;
        }
    }

    /// <summary>
    /// Unlike the form lookups, a non-success reply here throws with the CompanyNotFound text.
    /// </summary>
    public async Task<ClientFormCompanyEntity> GetClientFormCompanyAsync(long edrpou, long managerId)
    {
        var rawData = await _clientFormService.GetCompanyAsync(edrpou, managerId, _connectivityService.InternetConnectionCancellationToken);
        var result = ClientFormCompanyMapper.Map(rawData);

        if (result.Status == CrmResponseStatus.Success)
        {
            return result.Data;
        }

        var exception = new CrmUserClientFormNotFoundException(Strings.CompanyNotFound);
        throw exception;
    }
}
