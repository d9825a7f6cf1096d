/*
 * Extends the shared document filtering screen for trade documents by adding a document type
 * category and an amount range category. InitCategories creates the amount item from the stored
 * state, and the other overrides read that item. So InitCategories has to run before state is
 * built, filters are restored or events are wired. The current state is rebuilt from the selected
 * type, status and author items plus the date and amount items. The amount chip appears only for a
 * positive, ordered range, and saving requires the amounts to be either both empty or ordered.
 */
using System.Collections.Generic;
using System.Linq;
using RENRILIO.Dialog;
using Assistant.Data.Dtos.Documents.Online.Filtering;
using Assistant.Data.Enums.Catalog;
using Assistant.ViewModel.Abstract;
using Assistant.ViewModel.Abstract.Documents.Filtering;
using Assistant.ViewModel.Abstract.Documents.Filtering.Items;
using Assistant.Resources;

namespace Assistant.ViewModel.Documents.Filtering
{
    public class TradeDocumentsFilteringViewModel : FilteringViewModelBase<TradeDocumentsFilteringStateViewModel>
    {
        private FilteringAmountItemViewModel _filteringAmountItemViewModel;

        public TradeDocumentsFilteringViewModel(IDialog dialog) : base(dialog)
        {
        }

        protected override TradeDocumentsFilteringStateViewModel InstantiateFilteringStateViewModel(
            IList<DocumentType> types,
            IList<DocumentCompositeState> states,
            Author authorType)
        {
            var filteringStateViewModel = new TradeDocumentsFilteringStateViewModel(
                types,
                states,
                authorType,
                FilteringDateItemViewModel.DateFrom,
                FilteringDateItemViewModel.DateTo,
                _filteringAmountItemViewModel.AmountFrom,
                _filteringAmountItemViewModel.AmountTo);
            // Lets the save command re-check whether saving is allowed each time a state is built.
            SaveCommand.RaiseCanExecuteChanged();
            return filteringStateViewModel;
        }

        protected override TradeDocumentsFilteringStateViewModel GetCurrentFilteringStateViewModel()
        {
            var types = DocumentTypeItemViewModels.Where(x => x.IsSelected)
                .Select(x => x.DocumentType)
                .ToList();

            var states = StatusItemViewModels.Where(x => x.IsSelected)
                .Select(x => x.DocumentCompositeState)
                .ToList();

            // First throws when no author item is selected, so at least one must be selected here.
            var authorType = AuthorItemViewModels.First(x => x.IsSelected).Author;

            return InstantiateFilteringStateViewModel(types, states, authorType);
        }

        protected override void InitCategories()
        {
            base.InitCategories();

            var documentCategory = new ExpandableFilterItemViewModel(
                itemViewModels: DocumentTypeItemViewModels,
                title: Strings.FilteringDocumentType,
                filterName: null,
                type: FilterPropertyValueType.Unknown);
            // Placed second, after the first category the base class added, while the amount
            // category goes last.
            FilteringCategories.Insert(1, documentCategory);

            // Missing stored amounts start as zero here, and InitFiltersFromState later copies the
            // nullable values themselves.
            _filteringAmountItemViewModel = new FilteringAmountItemViewModel(FilteringStateViewModel.AmountFrom.GetValueOrDefault(), FilteringStateViewModel.AmountTo.GetValueOrDefault(), LocalizationFacade);
            var amountCategory = new ExpandableFilterItemViewModel(
                [_filteringAmountItemViewModel],
                title: Strings.FilteringAmount,
                filterName: null,
                type: FilterPropertyValueType.Unknown);
            FilteringCategories.Add(amountCategory);
        }

        protected override void ProduceSelectedFilters()
        {
            base.ProduceSelectedFilters();
            var filteringAmountViewModel = _filteringAmountItemViewModel;
            // The amount item stays null until InitCategories runs, and in that case only the base
            // chips are produced.
            if (filteringAmountViewModel == null)
            {
                return;
            }

            // Both ends must be positive and ordered. For example, 100 to 50, or 0 to 500, shows
            // no chip.
            if (filteringAmountViewModel.AmountFrom is > 0 && filteringAmountViewModel.AmountTo is > 0 && filteringAmountViewModel.AmountFrom <= filteringAmountViewModel.AmountTo)
            {
                var amountChip = new FilterChipItemViewModel(
                    $"{_filteringAmountItemViewModel.AmountFromString} - {_filteringAmountItemViewModel.AmountToString} {Strings.CurrencyUahText}",
                    FilterChipItemClearCommand,
                    [_filteringAmountItemViewModel],
                    true);

                // Uses the current count as the key, after the base class has added its chips.
                SelectedFilters.Add(SelectedFilters.Count, amountChip);
            }
        }

        protected override bool CanSaveFilters()
        {
            if (!base.CanSaveFilters())
            {
                return false;
            }

            // Two empty amounts mean there is no amount filter, and saving is allowed.
            if (_filteringAmountItemViewModel.AmountFrom == null && _filteringAmountItemViewModel.AmountTo == null)
            {
                return true;
            }

            // If only one end is set, the lifted comparison with null is false. For example, From
            // 100 with no To blocks saving.
            return _filteringAmountItemViewModel.AmountFrom <= _filteringAmountItemViewModel.AmountTo;
        }

        protected override void InitFiltersFromState()
        {
            base.InitFiltersFromState();
            _filteringAmountItemViewModel.AmountFrom = FilteringStateViewModel.AmountFrom;
            _filteringAmountItemViewModel.AmountTo = FilteringStateViewModel.AmountTo;
            // Amount edits then reach the same handler as the state's other properties.
            SubscribeToPropertyChangedEvents();
        }

        protected override void UnsubscribeFromPropertyChangedEvents()
        {
            base.UnsubscribeFromPropertyChangedEvents();
            // Mirrors SubscribeToPropertyChangedEvents, so the amount item's handler is removed
            // along with the base handlers.
            _filteringAmountItemViewModel.PropertyChanged -= OnFilteringStateViewModelPropertyChanged;
        }

        protected override void SubscribeToPropertyChangedEvents()
        {
            base.SubscribeToPropertyChangedEvents();
            _filteringAmountItemViewModel.PropertyChanged += OnFilteringStateViewModelPropertyChanged;
        }
    }
}
