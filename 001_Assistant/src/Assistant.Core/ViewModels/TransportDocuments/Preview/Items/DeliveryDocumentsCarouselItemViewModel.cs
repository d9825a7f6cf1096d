/*
 * Fills a carousel page with one DeliveryDocumentItemViewModel per delivery document and titles it
 * with the document count. The isEditingAllowed flag becomes the base class's isActionAllowed, so
 * together with action it decides CanPerformAction.
 */
using Assistant.Data.Entities.Documents.Services;
using RENRILIO.Localization.Facades;
using RENRILIO.Localization.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Assistant.ViewModel.Abstract;
using Assistant.Resources;

namespace Assistant.ViewModel.TransportDocuments.Preview.Items
{
    public class DeliveryDocumentsCarouselItemViewModel
        : BaseTransportDocumentsCarouselItemViewModel<DeliveryDocumentItemViewModel>
    {
        /// <summary>
        /// documents must not be null, because Select is called on it directly.
        /// </summary>
        public DeliveryDocumentsCarouselItemViewModel(IList<DeliveryDocumentEntity> documents,
            ILocalizationFacade localizationFacade,
            Func<Task> action = null,
            bool hasTitle = true,
            bool isEditingAllowed = false)
            : base(localizationFacade, action, hasTitle, isEditingAllowed)
        {
            // The select is lazy; ReplaceWith enumerates it, which is when the item view models
            // are actually created.
            var items = documents.Select(document => new DeliveryDocumentItemViewModel(localizationFacade, document));
            Items.ReplaceWith(items);

            // The count is taken once, after filling. For example, three documents give the
            // DocsText title followed by " (3)", and later changes to Items do not update it.
            SectionTitle = $"{Strings.DocsText} ({Items.Count})";
        }

        /// <summary>
        /// Название секции (документы/обслуживание)
        /// </summary>
        public override string SectionTitle { get; }
    }
}
