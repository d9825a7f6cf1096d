/*
 * Shows a transport document in a list, using the trade document item base and adding the buyer's
 * name.
 */
using Assistant.Data.Entities.Documents.Catalog;
using Assistant.ViewModel.Documents;
using Assistant.ViewModel.Documents.ContextActions;
using RENRILIO.Commands;
using RENRILIO.Localization.Facades;

namespace Assistant.ViewModel.TransportDocuments.Items
{
    public class TransportDocumentItemViewModel : TradeDocumentItemBaseViewModel
    {
        public TransportDocumentItemViewModel(ISafeCommand<DocumentItemEntity<ActionType>> createContextMenuCommand, ILocalizationFacade localizationFacade, DocumentItemEntity<ActionType> documentItemEntity)
            : base(createContextMenuCommand, localizationFacade, documentItemEntity)
        {
        }

        /// <summary>
        /// The name is read from the entity on each access, so it always follows the current
        /// customer.
        /// </summary>
        public string BuyerName => Entity.DocumentCustomer.FullName;
    }
}
