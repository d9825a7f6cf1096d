/*
 * Calls the server's invoice endpoints: create, update, fetch by id, change status and send a
 * link. Where a method has a body, it serializes its DTO to UTF-8 JSON. Each request goes through
 * the shared RestClient, and the reply is read as InvoiceDto with ErrorDto as the error type. All
 * calls except SendDocumentLinkAsync add the device-id request header. Creation is the only step
 * that checks the state of the returned document.
 */
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Assistant.Data.Dtos;
using Assistant.Data.Dtos.Documents;
using Assistant.Data.Dtos.Documents.Sales;
using Assistant.Data.Dtos.Documents.Sales.Create;
using Assistant.Data.Dtos.Documents.Sales.Update;
using Assistant.Common;
using Assistant.Exceptions;
using RENRILIO.Extensions;
using RENRILIO.Reporting;
using RENRILIO.Rest;
using Newtonsoft.Json;

namespace Assistant.Services
{
	public class InvoiceService : RenrilioRestService, IInvoiceService
	{
		public async Task<InvoiceDto> CreateDocumentAsync(TradeDocumentToCreateDto<CreateInvoiceDto> createInvoiceDto, CancellationToken cancellationToken)
		{
			RenrilioLogger.Trace<InvoiceService>(nameof(CreateDocumentAsync));

			string resourceUrl = RestResources.Documents.Invoices.Create;
			var content = new StringContent(JsonConvert.SerializeObject(createInvoiceDto), Encoding.UTF8, "application/json");
			var httpHeaders = RequestHeadersConstants.DeviceIdRequestHeader;

			var createdInvoice = await (await RestClient.SendAsync(HttpMethod.Post, resourceUrl, httpHeaders, content, cancellationToken))
				.ReturnResultAsync<InvoiceDto, ErrorDto>();

			// A created invoice whose DocumentState.IsRolled is false is not returned. Instead,
			// DocumentFailedToPostException is thrown, carrying the invoice the server sent back.
			if (!createdInvoice.DocumentState.IsRolled)
			{
				throw new DocumentFailedToPostException(createdInvoice);
			}

			return createdInvoice;
		}

		public async Task<InvoiceDto> UpdateDocumentAsync(TradeDocumentToUpdateDto<UpdateInvoiceDto> invoiceToUpdateDto, CancellationToken cancellationToken)
		{
			RenrilioLogger.Trace<InvoiceService>(nameof(UpdateDocumentAsync));

			string resourceUrl = RestResources.Documents.Invoices.Update;
			var content = new StringContent(JsonConvert.SerializeObject(invoiceToUpdateDto), Encoding.UTF8, "application/json");
			var httpHeaders = RequestHeadersConstants.DeviceIdRequestHeader;

			// There is no IsRolled check here; the updated invoice is returned as the server sent
			// it.
			return await (await RestClient.SendAsync(HttpMethod.Put, resourceUrl, httpHeaders, content, cancellationToken))
				.ReturnResultAsync<InvoiceDto, ErrorDto>();
		}

		public async Task<InvoiceDto> GetDocumentAsync(long documentId, CancellationToken cancellationToken)
		{
			RenrilioLogger.Trace<InvoiceService>(nameof(GetDocumentAsync));

			string resourceUrl = RestResources.Documents.Invoices.GetById(documentId);
			var httpHeaders = RequestHeadersConstants.DeviceIdRequestHeader;

			return await (await RestClient.SendAsync(HttpMethod.Get, resourceUrl, httpHeaders, cancellationToken: cancellationToken))
				.ReturnResultAsync<InvoiceDto, ErrorDto>();
		}

		public async Task<DocumentStateDto> ChangeDocumentStatusAsync(ChangeDocumentStatusDto changeDocumentStatusDto, CancellationToken cancellationToken)
		{
			RenrilioLogger.Trace<InvoiceService>(nameof(ChangeDocumentStatusAsync));

			string resourceUrl = RestResources.Documents.Invoices.ManageStatus;
			var content = new StringContent(JsonConvert.SerializeObject(changeDocumentStatusDto), Encoding.UTF8, "application/json");
			var httpHeaders = RequestHeadersConstants.DeviceIdRequestHeader;

			var invoice = await (await RestClient.SendAsync(HttpMethod.Put, resourceUrl, httpHeaders, content, cancellationToken))
				.ReturnResultAsync<InvoiceDto, ErrorDto>();

			// The server answers with the whole invoice, but the caller receives only its
			// DocumentState.
			return invoice.DocumentState;
		}

		public async Task SendDocumentLinkAsync(SendDocumentLinkDto sendInvoiceDocumentLinkDto, CancellationToken cancellationToken)
		{
			RenrilioLogger.Trace<InvoiceService>(nameof(SendDocumentLinkAsync));

			string resourceUrl = RestResources.Documents.Invoices.Send;
			// This call passes no headers, unlike the others in this class. The response goes to
			// EnsureSuccessResponse, and nothing is read from it.
			var content = new StringContent(JsonConvert.SerializeObject(sendInvoiceDocumentLinkDto), Encoding.UTF8, "application/json");

			(await RestClient.SendAsync(HttpMethod.Post, resourceUrl, content, cancellationToken))
				.EnsureSuccessResponse();
		}
	}
}
