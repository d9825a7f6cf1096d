/*
 * Manual number search for transport documents, built on the shared documents search base. It
 * offers a single selectable document type and supplies its own description text. When the base
 * reports a found document, it opens the transport document details page.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Assistant.Data.Entities.Documents.Catalog;
using Assistant.Data.Enums.Catalog;
using Assistant.Managers;
using Assistant.NavigationArgs;
using Assistant.Resources;
using Assistant.ViewModel.Abstract.Documents.Search;
using Assistant.ViewModel.Documents.ContextActions;
using Assistant.ViewModel.TransportDocuments.Preview;
using RENRILIO.Dialog;

namespace Assistant.ViewModel.TransportDocuments.Search;

public class TransportDocumentsSearchManuallyViewModel
    : DocumentsSearchManuallyBaseViewModel
{
    public TransportDocumentsSearchManuallyViewModel(
        IDocumentsCatalogManager documentsCatalogManager,
        IDialog dialog,
        IUserContext userContext)
        : base(documentsCatalogManager, dialog, userContext)
    {
    }

    public override string DocumentSearchDescription => Strings.TransportDocumentsManualSearchText;

    /// <summary>
    /// The only entry maps key 0 to the transport type, so no other document type can be chosen.
    /// </summary>
    protected override Dictionary<int, DocumentType> GetAvailableDocumentTypes() =>
        new()
        {
            { 0, DocumentType.Transport },
        };

    protected override Task OnDocumentFoundAsync(DocumentItemEntity<ActionType> documentItemEntity)
    {
        // Wraps the found entity as navigation arguments for the details page.
        var navigationArgs = new DocumentDetailsNavigationArgs<DocumentItemEntity<ActionType>, ActionType>(documentItemEntity);

        return NavigationManager.NavigateAsync<TransportDocumentDetailsViewModel, DocumentDetailsNavigationArgs<DocumentItemEntity<ActionType>, ActionType>>(navigationArgs);
    }
}
