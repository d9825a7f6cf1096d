/*
 * Generic catalog contract where both the document and filter types must be reference types. It
 * filters documents into a paginated result or searches for a single document by query.
 */
using RENRILIO.Data.Dtos.Paging;
using System.Threading;
using System.Threading.Tasks;
using Assistant.Data.Dtos.Documents.Catalog.Search;

namespace Assistant.Services;

public interface IBaseDocumentCatalogService<TDocument, TFilter>
    where TDocument : class
    where TFilter : class
{
    Task<PaginatedDataDto<TDocument>> FilterDocumentsAsync(
        TFilter filterDto,
        CancellationToken cancellationToken);

    Task<TDocument> SearchDocumentAsync(
        SearchDocumentQueryDto searchDocumentQueryDto,
        CancellationToken cancellationToken);
}
