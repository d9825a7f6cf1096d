/*
 * Manual document search for price tags: the base search is limited to the single price-label
 * document type, and a found document opens the price-label history details screen with the found
 * entity passed in the navigation arguments.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Assistant.Data.Entities.Documents.Catalog;
using Assistant.Data.Enums.Catalog;
using Assistant.ViewModel.Abstract.Documents.Search;
using Assistant.ViewModel.Documents.ContextActions;
using Assistant.ViewModel.PriceTags.Preview;
using RENRILIO.Dialog;

namespace Assistant.ViewModel.PriceTags.Search
{
    public class PriceTagsDocumentsSearchManuallyViewModel : DocumentsSearchManuallyBaseViewModel
    {
        public PriceTagsDocumentsSearchManuallyViewModel(
            Managers.IDocumentsCatalogManager documentsCatalogManager,
            IDialog dialog,
            Managers.IUserContext userContext)
            : base(documentsCatalogManager, dialog, userContext)
        {
        }

        public override string DocumentSearchDescription => Resources.Strings.DocumentPcnSearchDescription;

        /// <summary>
        /// A one-entry map, so price labels are the only document type this search offers to the
        /// base.
        /// </summary>
        protected override Dictionary<int, DocumentType> GetAvailableDocumentTypes()
        {
            return new Dictionary<int, DocumentType>
            {
                { 0, DocumentType.PriceLabel },
            };
        }

        protected override Task OnDocumentFoundAsync(DocumentItemEntity<ActionType> documentItemEntity)
        {
            // The found entity travels in arguments of the exact type the details screen declares
            // for its navigation.
            var args = new NavigationArgs.DocumentDetailsNavigationArgs<DocumentItemEntity<ActionType>, ActionType>(documentItemEntity);
            return NavigationManager.NavigateAsync<PriceTagsHistoryDetailsViewModel, NavigationArgs.DocumentDetailsNavigationArgs<DocumentItemEntity<ActionType>, ActionType>>(args);
        }
    }
}
