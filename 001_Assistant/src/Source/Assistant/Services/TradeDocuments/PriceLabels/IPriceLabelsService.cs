/*
 * Declares price label documents: read by id, create from a PriceLabelToCreateDocumentDto, and
 * change status, each with a required cancellation token. Unlike the sales and order contracts, it
 * has no update or link-sending call.
 */
using Assistant.Data.Dtos.Documents;
using Assistant.Data.Dtos.Documents.PriceLabels;
using System.Threading;
using System.Threading.Tasks;

namespace Assistant.Services;

public interface IPriceLabelsService
{
    Task<PriceLabelDto> GetDocumentAsync(long documentId, CancellationToken cancellationToken);

    Task<PriceLabelDto> CreateDocumentAsync(
        PriceLabelToCreateDocumentDto priceLabelToCreateDocumentDto,
        CancellationToken cancellationToken);

    Task<DocumentStateDto> ChangeDocumentStatusAsync(
        ChangeDocumentStatusDto changeDocumentStatusDto,
        CancellationToken cancellationToken);
}
