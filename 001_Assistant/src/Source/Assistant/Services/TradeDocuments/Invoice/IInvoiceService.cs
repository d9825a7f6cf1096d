/*
 * Declares invoice document calls, each taking a cancellation token. An invoice is created from a
 * TradeDocumentToCreateDto wrapping CreateInvoiceDto, updated from a TradeDocumentToUpdateDto
 * wrapping UpdateInvoiceDto, or read by id. Its status can be changed and its link sent. Create,
 * update and read return InvoiceDto; a status change returns DocumentStateDto.
 */
using Assistant.Data.Dtos.Documents;
using Assistant.Data.Dtos.Documents.Sales;
using Assistant.Data.Dtos.Documents.Sales.Create;
using Assistant.Data.Dtos.Documents.Sales.Update;
using System.Threading;
using System.Threading.Tasks;

namespace Assistant.Services;

public interface IInvoiceService
{
    Task<InvoiceDto> CreateDocumentAsync(
        TradeDocumentToCreateDto<CreateInvoiceDto> createInvoiceDto,
        CancellationToken cancellationToken);

    Task<InvoiceDto> UpdateDocumentAsync(
        TradeDocumentToUpdateDto<UpdateInvoiceDto> invoiceToUpdateDto,
        CancellationToken cancellationToken);

    Task<InvoiceDto> GetDocumentAsync(
        long documentId,
        CancellationToken cancellationToken);

    Task<DocumentStateDto> ChangeDocumentStatusAsync(
        ChangeDocumentStatusDto changeDocumentStatusDto,
        CancellationToken cancellationToken);

    Task SendDocumentLinkAsync(
        SendDocumentLinkDto sendInvoiceDocumentLinkDto,
        CancellationToken cancellationToken);
}
