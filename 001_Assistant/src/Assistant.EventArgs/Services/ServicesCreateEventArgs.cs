/*
 * Carries what a services-creation step needs: immutable lists of delivery costs and categories,
 * plus the documents-selection and customer-agent section view models.
 */
using System.Collections.Immutable;
using Assistant.Data.Entities.Documents.Services.Delivery;
using Assistant.Data.Entities.Documents.Services.Metadata;
using Assistant.ViewModel.TransportDocuments.Creating.Items;

namespace Assistant.EventArgs.Services
{
    public class ServicesCreateEventArgs
    {
        /// <summary>
        /// Parameter order (goods, metadata, documents section, agent section) differs from the
        /// assignment and property order. The immutable list types keep handlers from changing the
        /// collections in place.
        /// </summary>
        public ServicesCreateEventArgs
        (
            IImmutableList<DeliveryCostEntity> goods,
            IImmutableList<CategoryEntity> metadata,
            DocumentsSelectionSectionViewModel documentsSelectionSectionViewModel,
            CustomerAgentSectionViewModel customerAgentSelector
        )
        {
            Metadata = metadata;
            DocumentsSelectionSectionViewModel = documentsSelectionSectionViewModel;
            CustomerAgentSelector = customerAgentSelector;
            Goods = goods;
        }

        public IImmutableList<CategoryEntity> Metadata { get; }

        public IImmutableList<DeliveryCostEntity> Goods { get; }

        public CustomerAgentSectionViewModel CustomerAgentSelector { get; }

        public DocumentsSelectionSectionViewModel DocumentsSelectionSectionViewModel { get; }
    }
}
