/*
 * Records a document that failed to post, mapping its DTO to a trade document entity during
 * construction so handlers can read it from DocumentEntity.
 */
using System;
using Assistant.Data.Dtos.Documents;
using Assistant.Data.Dtos.Documents.Sales;
using Assistant.Data.Entities.Documents.Sales;
using Assistant.Mappers;
using RENRILIO.Exceptions;

namespace Assistant.Exceptions;

public class DocumentFailedToPostException : HandledException
{
    public DocumentFailedToPostException(BaseDocumentDto documentDto, Exception exception = null)
        : base(exception, $"Document with id `{documentDto.Id}` failed to post!")
    {
        DocumentEntity = GetEntityFrom(documentDto);
    }

    public BaseTradeDocumentEntity DocumentEntity { get; }

    private static BaseTradeDocumentEntity GetEntityFrom(BaseDocumentDto baseDocumentDto)
    {
        // Only sale, order and invoice DTOs map; any other type throws NotSupportedException from
        // the constructor. A null DTO fails even earlier, when the message reads its Id.
        BaseTradeDocumentEntity orderEntity = baseDocumentDto switch
        {
            SaleDto x => x.Map(),
            OrderDto x => x.Map(),
            InvoiceDto x => x.Map(),
            _ => throw new NotSupportedException()
        };

        return orderEntity;
    }
}
