/*
 * Specializes the generic catalog contract to DocumentItemDto and FilterDto, and adds a
 * cancellable lookup of service sale documents by phone and an optional agent id.
 */
using System.Threading;
using System.Threading.Tasks;
using Assistant.Data.Dtos.Documents.Catalog;
using Assistant.Data.Dtos.Documents.Services;
using System.Collections.Generic;

namespace Assistant.Services;

public interface IDocumentsCatalogService : IBaseDocumentCatalogService<DocumentItemDto, FilterDto>
{
    Task<IEnumerable<ServicesSalesDocumentDto>> GetServiceSaleDocumentsAsync(
        string phone, long? agentId, CancellationToken cancellationToken);
}
