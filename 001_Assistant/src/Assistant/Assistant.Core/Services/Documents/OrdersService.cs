/*
 * Calls the server's order endpoints: create, update, send a link, fetch by id, change status, and
 * list the stores of a market. Bodies are serialized to UTF-8 JSON and sent through the shared
 * RestClient. Replies are read as OrderDto or as a store list, with ErrorDto as the error type.
 * Every call except SendDocumentLinkAsync carries the device-id header. Creation is the only step
 * that checks the state of the returned document.
 */
using System;
using System.Collections.Generic;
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
	public class OrdersService : RenrilioRestService, IOrdersService
	{
		public async Task<OrderDto> CreateOrderDocumentAsync(TradeDocumentToCreateDto<CreateOrderDocumentDto> orderToCreateDto, CancellationToken cancellationToken)
		{
			RenrilioLogger.Trace<OrdersService>(nameof(CreateOrderDocumentAsync));

			string resourceUrl = RestResources.Documents.Orders.Create;
			var content = new StringContent(JsonConvert.SerializeObject(orderToCreateDto), Encoding.UTF8, "application/json");
			var httpHeaders = RequestHeadersConstants.DeviceIdRequestHeader;

			var createdOrder = await (await RestClient.SendAsync(HttpMethod.Post, resourceUrl, httpHeaders, content, cancellationToken))
				.ReturnResultAsync<OrderDto, ErrorDto>();

			// An order that comes back with IsRolled false counts as a failure.
			// DocumentFailedToPostException is thrown, carrying the created order, instead of the
			// order being returned.
			if (!createdOrder.DocumentState.IsRolled)
			{
				throw new DocumentFailedToPostException(createdOrder);
			}

			return createdOrder;
		}

		public async Task<OrderDto> UpdateDocumentAsync(TradeDocumentToUpdateDto<UpdateOrderDto> orderToUpdateDto, CancellationToken cancellationToken)
		{
			RenrilioLogger.Trace<OrdersService>(nameof(UpdateDocumentAsync));

			string resourceUrl = RestResources.Documents.Orders.Update;
			var content = new StringContent(JsonConvert.SerializeObject(orderToUpdateDto), Encoding.UTF8, "application/json");
			var httpHeaders = RequestHeadersConstants.DeviceIdRequestHeader;

			// The update result is returned without the IsRolled check that creation applies.
			return await (await RestClient.SendAsync(HttpMethod.Put, resourceUrl, httpHeaders, content, cancellationToken))
				.ReturnResultAsync<OrderDto, ErrorDto>();
		}

		public async Task SendDocumentLinkAsync(SendDocumentLinkDto sendOrderDocumentLinkDto, CancellationToken cancellationToken)
		{
			RenrilioLogger.Trace<OrdersService>(nameof(SendDocumentLinkAsync));

			string resourceUrl = RestResources.Documents.Orders.Send;
			// This request is sent with no headers, and its response body is ignored;
			// EnsureSuccessResponse is the only thing applied to it.
			var content = new StringContent(JsonConvert.SerializeObject(sendOrderDocumentLinkDto), Encoding.UTF8, "application/json");
			
			(await RestClient.SendAsync(HttpMethod.Post, resourceUrl, content, cancellationToken))
				 .EnsureSuccessResponse();
		}

		public async Task<OrderDto> GetDocumentAsync(long documentId, CancellationToken cancellationToken)
		{
			RenrilioLogger.Trace<OrdersService>(nameof(GetDocumentAsync));

			string resourceUrl = RestResources.Documents.Orders.GetById(documentId);
			var httpHeaders = RequestHeadersConstants.DeviceIdRequestHeader;

			return await (await RestClient.SendAsync(HttpMethod.Get, resourceUrl, httpHeaders, cancellationToken: cancellationToken))
				.ReturnResultAsync<OrderDto, ErrorDto>();
		}

		public async Task<DocumentStateDto> ChangeDocumentStatusAsync(ChangeDocumentStatusDto changeDocumentStatusDto, CancellationToken cancellationToken)
		{
			RenrilioLogger.Trace<OrdersService>(nameof(ChangeDocumentStatusAsync));

			string resourceUrl = RestResources.Documents.Orders.ManageStatus;
			var content = new StringContent(JsonConvert.SerializeObject(changeDocumentStatusDto), Encoding.UTF8, "application/json");
			var httpHeaders = RequestHeadersConstants.DeviceIdRequestHeader;

			var order = await (await RestClient.SendAsync(HttpMethod.Put, resourceUrl, httpHeaders, content, cancellationToken))
				.ReturnResultAsync<OrderDto, ErrorDto>();

			// Only the state of the returned order reaches the caller.
			return order.DocumentState;
		}

		public async Task<IList<MarketStoreDto>> GetMarketStoresAsync(long? marketId, CancellationToken cancellationToken)
		{
			RenrilioLogger.Trace<OrdersService>(nameof(GetMarketStoresAsync));

			// If marketId is null, marketId.Value throws InvalidOperationException before any
			// request is sent, so a market id must be supplied.
			string resourceUrl = RestResources.Documents.Orders.MarketStores(marketId.Value);

			var httpHeaders = RequestHeadersConstants.DeviceIdRequestHeader;

			// The body is read as a list of MarketStoreDto.
			return await (await RestClient.SendAsync(HttpMethod.Get, resourceUrl, httpHeaders, cancellationToken: cancellationToken))
				.ReturnResultAsync<IList<MarketStoreDto>, ErrorDto>();
		}
	}
}
