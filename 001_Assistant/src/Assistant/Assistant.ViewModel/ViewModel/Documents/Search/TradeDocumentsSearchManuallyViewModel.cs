/*
 * Manual document search limited to sales, orders and invoices. A found catalog item opens the
 * trade document details screen, wrapped in navigation args.
 */
using Assistant.Data.Entities.Documents.Catalog;
using Assistant.ViewModel.Abstract.Documents.Search;
using Assistant.ViewModel.Documents.ContextActions;
using Assistant.ViewModel.Documents.Preview;
using RENRILIO.Dialog;

namespace Assistant.ViewModel.Documents.Search
{
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Managers;
    using Data.Enums.Catalog;
    using NavigationArgs;

    public class TradeDocumentsSearchManuallyViewModel : DocumentsSearchManuallyBaseViewModel
    {
        public TradeDocumentsSearchManuallyViewModel(IDocumentsCatalogManager documentsCatalogManager,
            IDialog dialog,
            IUserContext userContext) : base(documentsCatalogManager, dialog, userContext)
        {
        }

        /// <summary>
        /// Description text for the search screen, taken from the resources.
        /// </summary>
        public override string DocumentSearchDescription => Resources.Strings.DocumentSearchDescription;

        /// <summary>
        /// Keys 0 to 2 give each type a position: sale first, then order, then invoice.
        /// </summary>
        protected override Dictionary<int, DocumentType> GetAvailableDocumentTypes() => new Dictionary<int, DocumentType>
        {
            { 0, DocumentType.Sale },
            { 1, DocumentType.Order },
            { 2, DocumentType.Invoice },
        };

        /// <summary>
        /// The found item is passed on unchanged, so the details screen can load the full document
        /// for it.
        /// </summary>
        protected override Task OnDocumentFoundAsync(DocumentItemEntity<ActionType> documentItemEntity) =>
            NavigationManager.NavigateAsync<TradeDocumentDetailsViewModel, DocumentDetailsNavigationArgs<DocumentItemEntity<ActionType>, ActionType>>
                (new DocumentDetailsNavigationArgs<DocumentItemEntity<ActionType>, ActionType>(documentItemEntity));
    }
}
