/*
 * Observable items that can send a link to a document, given by type and id, to a customer phone.
 */
using System.Threading.Tasks;
using Assistant.Data.Enums.Catalog;

namespace Assistant.Facades.Observable
{
    public interface IPrintableDocumentsItemsFacade<TEntity> : IObservableItemsFacade<TEntity>
        where TEntity : class
    {
        Task SendDocumentLinkAsync(DocumentType documentType, long documentId, string customerPhone);
    }
}
