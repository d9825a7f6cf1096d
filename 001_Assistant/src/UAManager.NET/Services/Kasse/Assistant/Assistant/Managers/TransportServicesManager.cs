/*
 * Wraps the transport services API for delivery documents. Its calls filter, load and change the
 * status of documents, send document links, and look up delivery cities, streets, time intervals,
 * metadata, pre-cost and WDC data. It also creates delivery documents. Each method turns entities
 * into DTOs where needed, calls the service with the internet-connection cancellation token and
 * maps the reply back. Two methods turn specific ApiException error types into app exceptions.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Threading.Tasks;
using Assistant.Data.Dtos;
using Assistant.Data.Dtos.Documents.Catalog;
using Assistant.Data.Dtos.Documents.Sales;
using Assistant.Data.Dtos.Documents.Services;
using Assistant.Data.Entities.Documents.Catalog;
using Assistant.Data.Entities.Documents.Sales;
using Assistant.Data.Entities.Documents.Services;
using Assistant.Data.Entities.Documents.Services.Delivery;
using Assistant.Data.Entities.Documents.Services.Delivery.Intervals;
using Assistant.Data.Entities.Documents.Services.Metadata;
using Assistant.Data.Entities.Documents.Services.QuickAction;
using Assistant.Data.Enums;
using Assistant.Exceptions;
using Assistant.Mappers;
using Assistant.Mappers.Catalog;
using Assistant.Resources;
using Assistant.Services;
using Assistant.ViewModel.Documents;
using Assistant.Data.Dtos.Documents.Services.Delivery;
using Assistant.Data.Dtos.Documents.Services.Delivery.Intervals;
using Assistant.Data.Dtos.Documents.Services.Metadata;
using RENRILIO.Data.Entities;
using RENRILIO.Data.Mappers;
using RENRILIO.Exceptions;
using RENRILIO.Platform;
using RENRILIO.Reporting;

namespace Assistant.Managers
{
	public class TransportServicesManager : ITransportServicesManager
	{
		readonly ITransportServicesService _servicesService;
		readonly IConnectivityService _connectivityService;
		readonly IUserContext _userContext;

		public TransportServicesManager(ITransportServicesService servicesService, IConnectivityService connectivityService, IUserContext userContext)
		{
			_servicesService = servicesService;
			_connectivityService = connectivityService;
			_userContext = userContext;
		}

		public async Task<PaginatedDataEntity<DocumentItemEntity<ViewModel.Documents.ContextActions.ActionType>>> GetDocumentsAsync(FilterEntity filterEntity, int page = 0, int limit = 20)
		{
			RenrilioLogger.Trace<TransportServicesManager>(nameof(GetDocumentsAsync));

			// The value sent as the offset is page plus one, so page 0 with limit 20 is sent as
			// offset 1, limit 20.
			var offset = page + 1;
			FilterDto filterDto = FilterMapper.Map(filterEntity, offset, limit);

			var result = await _servicesService.FilterDocumentsAsync(filterDto, _connectivityService.InternetConnectionCancellationToken);
			// ToPaginatedData keeps the paging info and maps each item with
			// TransportDocumentsMapper.Map.
			return result.ToPaginatedData(TransportDocumentsMapper.Map);
		}

		public async Task<ServicesDocumentEntity> GetDocumentAsync(long id)
		{
			RenrilioLogger.Trace<TransportServicesManager>(nameof(GetDocumentAsync));

			var result = await _servicesService.GetTransportDocumentFromId(id, _connectivityService.InternetConnectionCancellationToken);
			return TransportDocumentsMapper.Map(result);
		}

		public async Task<DocumentStateEntity<ViewModel.Documents.ContextActions.ActionType>> ChangeDocumentStatusAsync(QuickActionEntity<ViewModel.Documents.ContextActions.ActionType> quickActionEntity)
		{
			RenrilioLogger.Trace<TransportServicesManager>(nameof(ChangeDocumentStatusAsync));

			var request = quickActionEntity.Request;

			// Field names become dictionary keys, so ToDictionary throws on a duplicate name. A
			// null request or null field list gives a null dictionary, not an empty one.
			var requestFields = request?.Fields?.ToDictionary(field => field.Name, field => field.Value);

			// When Request is null, both the URI and the method are passed as null.
			var result = await _servicesService.ChangeDocumentStatusAsync(quickActionEntity.Request?.Uri,
																		  quickActionEntity.Request?.Method,
																		  requestFields,
																		  _connectivityService.InternetConnectionCancellationToken);

			// The composite state is rebuilt from six flags of the returned DocumentState, and the
			// returned quick actions are mapped to the same ActionType as the input.
			var documentState = new DocumentStateEntity<ViewModel.Documents.ContextActions.ActionType>(
				compositeStateEntity: new Data.Entities.Documents.DocumentCompositeStateEntity(result.DocumentState.Paid,
																			result.DocumentState.Shipped,
																			result.DocumentState.IsRolled,
																			result.DocumentState.IsDeleted,
																			result.DocumentState.IsVpl,
																			result.DocumentState.CompositeStatus),
				quickActions: result.QuickActions.Map<ViewModel.Documents.ContextActions.ActionType>());
			return documentState;
		}

		public Task SendDocumentLinkAsync(long documentId, string customerPhone)
		{
			// Unlike the other traces, this one records the document id and phone as named values.
			RenrilioLogger.Trace<TransportServicesManager>(new[] { ("documentId", documentId.ToString()), ("customerPhone", customerPhone) }, null, nameof(SendDocumentLinkAsync));

			var dto = new SendDocumentLinkDto
													 {
														 DocumentId = documentId,
														 Phone = customerPhone
													 };
			// The service task is returned without await, so no extra async wrapper is added
			// around the call.
			return _servicesService.SendDocumentLinkAsync(dto, _connectivityService.InternetConnectionCancellationToken);
		}

		public async Task<List<CityEntity>> GetDeliveryCitiesAsync(string city, string[] polygonSettlementIds)
		{
			RenrilioLogger.Trace<TransportServicesManager>(nameof(GetDeliveryCitiesAsync));

			List<CityDto> cities = await _servicesService.GetDeliveryCities(city, polygonSettlementIds, _connectivityService.InternetConnectionCancellationToken);
			return TransportDocumentsMapper.Map(cities);
		}

		public async Task<List<StreetEntity>> GetDeliveryStreetsAsync(string cityId, string street)
		{
			List<StreetDto> streets = await _servicesService.GetDeliveryStreets(cityId, street, _connectivityService.InternetConnectionCancellationToken);
			return TransportDocumentsMapper.Map(streets);
		}

		public async Task<DeliveryTypeIntervalsEntity[]> GetTimeIntervalsAsync()
		{
			// Time intervals depend on the current user's market id, which comes from the cached
			// or stored user when one exists.
			var user = await _userContext.GetCurrentUserAsync(false);
			DeliveryTypeIntervalsDto[] timeInterval = await _servicesService.GetTimeIntervalsAsync(user.MarketId, _connectivityService.InternetConnectionCancellationToken);
			return TransportDocumentsMapper.Map(timeInterval);
		}

		public async Task<IImmutableList<CategoryEntity>> GetMetadataAsync()
		{
			var metadata = await _servicesService.GetMetadataAsync(_connectivityService.InternetConnectionCancellationToken);
			return TransportDocumentsMapper.Map(metadata);
		}

		public async Task<IImmutableList<DeliveryCostEntity>> GetPreCostAsync(List<KeyValuePair<string, object>> parameters)
		{
			try
			{
				DeliveryCostDto[] deliveryCost = await _servicesService.GetPreCostAsync(parameters, _connectivityService.InternetConnectionCancellationToken);
				return TransportDocumentsMapper.Map(deliveryCost);
			}
			catch (ApiException e)
			{
				// Only an ApiException carrying an ErrorDto of type ALL_GOODS_WITHOUT_WDC becomes
				// a ServiceEmptyWdcException wrapping the original. Every other error is rethrown
				// with its stack intact.
				if (e.Error is ErrorDto errorDto)
				{
					if (errorDto.ErrorType == ErrorType.ALL_GOODS_WITHOUT_WDC)
					{
						throw new ServiceEmptyWdcException(e);
					}
				}

				throw;
			}
		}

		public async Task CreateAsync(DeliveryDocumentEntity[] docs, DeliveryCostEntity[] goods, ServicesWdcEntity[] wdcs, bool shouldRoll, List<KeyValuePair<string, object>> parameters)
		{
			try
			{
				// The entity-to-DTO conversions run inside the try, but only ApiException is
				// caught, so conversion errors pass through unchanged.
				var docsDto = docs.ToServicesDocumentDto();
				var goodsDto = goods.ToDto();
				var wdcsDto = wdcs.ToDto();

				await _servicesService.CreateAsync(docsDto, goodsDto, wdcsDto, shouldRoll, parameters, _connectivityService.InternetConnectionCancellationToken);
			}
			catch (ApiException e)
			{
				if (e.Error is ErrorDto errorDto)
				{
					// For DOCUMENT_WAS_NOT_CREATED_ERROR, the error message picks the exception.
					// The message DELIVERY_WITH_PAYMENT_ONLY_RRZ, in any letter case, gives
					// DocumentFailedToCreateException with the wrong-delivery-type text. Any other
					// message gives ServiceEmptyWdcException.
					if (errorDto.ErrorType == ErrorType.DOCUMENT_WAS_NOT_CREATED_ERROR)
					{
						if (errorDto.ErrorMessage.Equals("DELIVERY_WITH_PAYMENT_ONLY_RRZ", StringComparison.InvariantCultureIgnoreCase))
						{
							throw new DocumentFailedToCreateException(e, Strings.TransportDocumentsWrongDeliveryTypeText);
						}

						throw new ServiceEmptyWdcException(e);
					}
				}

				throw;
			}
		}

		/// <summary>
		/// By default, deliveryType is 1 and no transport document id is sent. The service takes
		/// the cancellation token before these two optional values.
		/// </summary>
		public async Task<IEnumerable<ServicesWdcEntity>> GetWdcAsync(long[] documentsIds, int deliveryType = 1, long? transportDocumentId = default)
		{
			var wdc = await _servicesService.GetWdcAsync(documentsIds,
																	  _connectivityService.InternetConnectionCancellationToken,
																	  deliveryType,
																	  transportDocumentId);
			return wdc.Map();
		}
	}
}
