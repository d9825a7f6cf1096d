/*
 * Builds filter states for price tag documents on top of the shared document filtering base. The
 * current state is read from whichever type, status and author items are selected. It is packed,
 * together with the date bounds held by FilteringDateItemViewModel, into a
 * PriceTagsFilteringStateViewModel. Statuses act as a single choice, and only three of them are
 * offered.
 */
using System.Collections.Generic;
using System.Linq;
using Assistant.Data.Enums.Catalog;
using Assistant.ViewModel.Documents.Filtering;
using RENRILIO.Dialog;
using RENRILIO.Extensions;
using RENRILIO.ViewModel;

namespace Assistant.ViewModel.PriceTags.Filtering
{
    public class PriceTagsFilteringViewModel : Abstract.Documents.Filtering.FilteringViewModelBase<PriceTagsFilteringStateViewModel>
    {
        public PriceTagsFilteringViewModel(IDialog dialog) : base(dialog)
        {
        }

        /// <summary>
        /// The date range is not a parameter here; it is read from
        /// FilteringDateItemViewModel.DateFrom and DateTo at call time, so every state built
        /// through this method carries whatever dates are set at that moment.
        /// </summary>
        protected override PriceTagsFilteringStateViewModel InstantiateFilteringStateViewModel(IList<DocumentType> types,
            IList<DocumentCompositeState>        states,
            Author                               authorType) =>
            new PriceTagsFilteringStateViewModel(types,
                                                 states,
                                                 authorType,
                                                 FilteringDateItemViewModel.DateFrom,
                                                 FilteringDateItemViewModel.DateTo);

        protected override PriceTagsFilteringStateViewModel GetCurrentFilteringStateViewModel()
        {
            var selectedDocumentTypeItems = DocumentTypeItemViewModels.Where(x => x.IsSelected)
                                                                      .Select(x => x.DocumentType)
                                                                      .ToList();
            var selectedStateItems = StatusItemViewModels.Where(x => x.IsSelected)
                                                         .Select(x => x.DocumentCompositeState)
                                                         .ToList();
            // First throws if no author item is selected, so at least one must be selected before
            // this runs; if several are, the first in list order wins.
            var selectedAuthorItem = AuthorItemViewModels.First(x => x.IsSelected).Author;

            PriceTagsFilteringStateViewModel result = InstantiateFilteringStateViewModel(selectedDocumentTypeItems, selectedStateItems, selectedAuthorItem);

            return result;
        }

        protected override void OnFilterItemViewModelSelected(MvxItemViewModel filteringItemViewModel)
        {
            if (filteringItemViewModel is StatusItemViewModel statusItemViewModel)
            {
                // Every status, the clicked one included, is cleared before the toggle, so the
                // toggle always ends with the clicked status selected and at most one status
                // selected; clicking the already selected status keeps it selected.
                StatusItemViewModels.ForEach(statusItem => statusItem.IsSelected = false);
                statusItemViewModel.IsSelected = !statusItemViewModel.IsSelected;
            }
            else
            {
                // Type, author and any other item kinds keep the base class selection behaviour.
                base.OnFilterItemViewModelSelected(filteringItemViewModel);
            }
        }

        /// <summary>
        /// Replaces the status list with just Created, Deleted and Printed.
        /// </summary>
        protected override void InitStatusItemViewModels() =>
            StatusItemViewModels = new[]
            {
                new StatusItemViewModel(DocumentCompositeState.Created),
                new StatusItemViewModel(DocumentCompositeState.Deleted),
                new StatusItemViewModel(DocumentCompositeState.Printed),
            };
    }
}
