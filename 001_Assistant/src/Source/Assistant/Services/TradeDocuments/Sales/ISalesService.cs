/*
 * Declares sales document calls, each taking a cancellation token. A sale is created from a
 * TradeDocumentToCreateDto wrapping CreateSaleDocumentDto, updated from a TradeDocumentToUpdateDto
 * wrapping UpdateSaleDto, or read by id. Its link can be sent and its status changed. Create,
 * update and read return SaleDto; a status change returns DocumentStateDto.
 */
using Assistant.Data.Dtos.Documents;
using Assistant.Data.Dtos.Documents.Sales;
using Assistant.Data.Dtos.Documents.Sales.Create;
using Assistant.Data.Dtos.Documents.Sales.Update;
using System.Threading;
using System.Threading.Tasks;

namespace Assistant.Services;

public interface ISalesService
{
    Task<SaleDto> CreateSalesDocumentAsync(
        TradeDocumentToCreateDto<CreateSaleDocumentDto> saleToCreateDto,
        CancellationToken cancellationToken);

    Task<SaleDto> UpdateSaleDocumentAsync(
        TradeDocumentToUpdateDto<UpdateSaleDto> saleToUpdateDto,
        CancellationToken cancellationToken);

    Task<SaleDto> GetDocumentAsync(
        long documentId,
        CancellationToken cancellationToken);

    Task SendDocumentLinkAsync(
        SendDocumentLinkDto sendSaleDocumentDto,
        CancellationToken cancellationToken);

    Task<DocumentStateDto> ChangeDocumentStatusAsync(
        ChangeDocumentStatusDto changeDocumentStatusDto,
        CancellationToken cancellationToken);
}
