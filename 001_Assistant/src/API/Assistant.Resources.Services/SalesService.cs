/*
 * Creates, updates, reads, shares and changes the status of sale documents over REST. Each write
 * serializes its DTO with Newtonsoft.Json into UTF-8 JSON StringContent. The using declaration
 * disposes that content when the method ends, after the awaited send. Every call except the share
 * link sends the device ID header. Creation adds a check of its own: a returned document whose
 * state is not rolled is turned into an exception.
 */
using System.Text;
using Assistant.Common;
using Assistant.Data.Dtos;
using Assistant.Data.Dtos.Documents;
using Assistant.Data.Dtos.Documents.Sales;
using Assistant.Data.Dtos.Documents.Sales.Create;
using Assistant.Data.Dtos.Documents.Sales.Update;
using Assistant.Exceptions;
using RENRILIO.Extensions;
using RENRILIO.Reporting;
using RENRILIO.Rest;
using Newtonsoft.Json;

namespace Assistant.Services;

public class SalesService : RenrilioRestService, ISalesService
{
    public async Task<SaleDto> CreateSalesDocumentAsync(TradeDocumentToCreateDto<CreateSaleDocumentDto> saleToCreateDto, CancellationToken cancellationToken)
    {
        RenrilioLogger.Trace<SalesService>();

        using var jsonContent = new StringContent(JsonConvert.SerializeObject(saleToCreateDto), Encoding.UTF8, "application/json");

        var url = RestResources.Documents.Sales.CreateInvoice;
        // POST with the device ID header as the third argument and the JSON body as the fourth.
        var response = await RestClient.SendAsync(HttpMethod.Post, url, RequestHeadersConstants.DeviceIdRequestHeader, jsonContent, cancellationToken);
        var documentCreated = await response.ReturnResultAsync<SaleDto, ErrorDto>();

        // The server can return a created document that did not roll. The caller then gets
        // DocumentFailedToPostException carrying that returned SaleDto instead of a result, so a
        // document can exist even when this method throws.
        if (!documentCreated.DocumentState.IsRolled)
        {
            throw new DocumentFailedToPostException(documentCreated);
        }

        return documentCreated;
    }

    public async Task<SaleDto> UpdateSaleDocumentAsync(TradeDocumentToUpdateDto<UpdateSaleDto> saleToUpdateDto, CancellationToken cancellationToken)
    {
        RenrilioLogger.Trace<SalesService>();

        using var jsonContent = new StringContent(JsonConvert.SerializeObject(saleToUpdateDto), Encoding.UTF8, "application/json");

        var url = RestResources.Documents.Sales.UpdateInvoice;
        // Update uses PUT and returns the stored document without the rolled check done on
        // creation.
        var response = await RestClient.SendAsync(HttpMethod.Put, url, RequestHeadersConstants.DeviceIdRequestHeader, jsonContent, cancellationToken);
        var documentUpdated = await response.ReturnResultAsync<SaleDto, ErrorDto>();

        return documentUpdated;
    }

    public async Task<SaleDto> GetDocumentAsync(long documentId, CancellationToken cancellationToken)
    {
        RenrilioLogger.Trace<SalesService>();

        var url = RestResources.Documents.Sales.GetById(documentId);
        var response = await RestClient.SendAsync(HttpMethod.Get, url, RequestHeadersConstants.DeviceIdRequestHeader, cancellationToken: cancellationToken);
        var documentDto = await response.ReturnResultAsync<SaleDto, ErrorDto>();

        return documentDto;
    }

    public async Task SendDocumentLinkAsync(SendDocumentLinkDto sendSaleDocumentDto, CancellationToken cancellationToken)
    {
        RenrilioLogger.Trace<SalesService>();

        using var jsonContent = new StringContent(JsonConvert.SerializeObject(sendSaleDocumentDto), Encoding.UTF8, "application/json");

        var url = RestResources.Documents.Sales.Share.Send;
        // The share call omits the device ID header and only checks for a success status,
        // returning nothing.
        var response = await RestClient.SendAsync(HttpMethod.Post, url, jsonContent, cancellationToken: cancellationToken);
        response.EnsureSuccessResponse();
    }

    public async Task<DocumentStateDto> ChangeDocumentStatusAsync(ChangeDocumentStatusDto changeDocumentStatusDto, CancellationToken cancellationToken)
    {
        RenrilioLogger.Trace<SalesService>();

        using var jsonContent = new StringContent(JsonConvert.SerializeObject(changeDocumentStatusDto), Encoding.UTF8, "application/json");

        var url = RestResources.Documents.Sales.ManageStatus;
        var response = await RestClient.SendAsync(HttpMethod.Put, url, RequestHeadersConstants.DeviceIdRequestHeader,jsonContent, cancellationToken);
        // The status endpoint answers with a full SaleDto, and only its DocumentState is passed
        // back to the caller.
        var document = await response.ReturnResultAsync<SaleDto, ErrorDto>();

        return document.DocumentState;
    }
}
