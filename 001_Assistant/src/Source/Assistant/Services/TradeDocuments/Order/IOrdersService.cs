/*
 * Declares order document calls, each taking a cancellation token. An order is created from a
 * TradeDocumentToCreateDto wrapping CreateOrderDocumentDto, updated from a
 * TradeDocumentToUpdateDto wrapping UpdateOrderDto, or read by id. Its status can be changed and
 * its link sent. Create, update and read return OrderDto. GetMarketStoresAsync lists market stores
 * and accepts a nullable marketId.
 */
using Assistant.Data.Dtos.Documents;
using Assistant.Data.Dtos.Documents.Sales;
using Assistant.Data.Dtos.Documents.Sales.Create;
using Assistant.Data.Dtos.Documents.Sales.Update;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Assistant.Services;

public interface IOrdersService
{
    Task<OrderDto> CreateOrderDocumentAsync(
        TradeDocumentToCreateDto<CreateOrderDocumentDto> orderToCreateDto,
        CancellationToken cancellationToken);

    Task<OrderDto> UpdateDocumentAsync(
        TradeDocumentToUpdateDto<UpdateOrderDto> orderToUpdateDto,
        CancellationToken cancellationToken);

    Task SendDocumentLinkAsync(
        SendDocumentLinkDto sendOrderDocumentLinkDto,
        CancellationToken cancellationToken);

    Task<OrderDto> GetDocumentAsync(
        long documentId,
        CancellationToken cancellationToken);

    Task<DocumentStateDto> ChangeDocumentStatusAsync(
        ChangeDocumentStatusDto changeDocumentStatusDto,
        CancellationToken cancellationToken);

    Task<IList<MarketStoreDto>> GetMarketStoresAsync(
        long? marketId,
        CancellationToken cancellationToken);
}
