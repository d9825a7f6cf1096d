/*
 * Declares the sales document workflow at the entity level. A document is created or updated from
 * a customer name, phone and item list; it can be read alone or as a filtered page, and its link
 * can be sent to a phone. Each state change (roll, unroll, mark deleted, restore) takes only a
 * document id and returns a DocumentStateEntity parameterized by ActionType.
 */
using System.Collections.Generic;
using Assistant.Data.Entities.Documents.Sales;
using System.Threading.Tasks;
using RENRILIO.Data.Entities;
using Assistant.Data.Entities.Documents.Catalog;
using Assistant.ViewModel.Documents.ContextActions;

namespace Assistant.Managers
{
    public interface ISalesManager
    {
        Task<SaleEntity> CreateSaleDocumentAsync(
            string customerName,
            string customerPhone,
            IList<SaleItemBaseEntity> items);

        Task<SaleEntity> UpdateDocumentAsync(long id, 
            string customerName, 
            string customerPhone, 
            IList<SaleItemBaseEntity> items);

        /// <summary>
        /// When omitted, page defaults to 0 and limit to 20.
        /// </summary>
        Task<PaginatedDataEntity<DocumentItemEntity<ActionType>>> GetDocumentsAsync(FilterEntity filterEntity, int page = 0, int limit = 20);

        Task<SaleEntity> GetDocumentAsync(long documentId);

        Task SendDocumentLinkAsync(long documentId, string customerPhone);
       
        Task<DocumentStateEntity<ActionType>> RollDocumentAsync(long documentId);
        Task<DocumentStateEntity<ActionType>> UnrollDocumentAsync(long documentId);
        Task<DocumentStateEntity<ActionType>> MarkDocumentAsDeletedAsync(long documentId);
        Task<DocumentStateEntity<ActionType>> RestoreMarkAsDeletedDocumentAsync(long documentId);
    }
}
