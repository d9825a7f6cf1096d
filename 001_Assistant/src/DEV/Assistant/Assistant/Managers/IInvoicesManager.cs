/*
 * Invoice lifecycle: create or update for an organisation with sale items, fetch by id, roll,
 * unroll, mark as deleted or restore (each returning the new document state), and send a document
 * link to a customer phone.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

using Assistant.Data.Entities.Documents.Sales;
using Assistant.ViewModel.Documents.ContextActions;

namespace Assistant.Managers;

public interface IInvoicesManager
{
    Task<InvoiceEntity> CreateInvoiceAsync(long organisationId, IList<SaleItemBaseEntity> items);

    Task<InvoiceEntity> UpdateInvoiceAsync(long id, long organisationId, IList<SaleItemBaseEntity> items);

    Task<InvoiceEntity> GetDocumentAsync(long documentId);

    Task<DocumentStateEntity<ActionType>> RollDocumentAsync(long documentId);

    Task<DocumentStateEntity<ActionType>> UnrollDocumentAsync(long documentId);

    Task<DocumentStateEntity<ActionType>> MarkDocumentAsDeletedAsync(long documentId);

    Task<DocumentStateEntity<ActionType>> RestoreMarkAsDeletedDocumentAsync(long documentId);

    Task SendDocumentLinkAsync(long documentId, string customerPhone);
}
