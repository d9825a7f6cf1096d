/*
 * Adds an amount-range filter to the shared document filtering page and limits the results to
 * transport documents. InitCategories creates the amount item that the state builder, the chip
 * builder, the save check and the subscriptions all read. A chip for the amount appears only when
 * both bounds are positive and ordered. Saving needs at least one selected status plus either no
 * amounts or a complete range where the lower bound does not exceed the upper one.
 */
using System.Collections.Generic;
using System.Linq;
using Assistant.Data.Enums.Catalog;
using Assistant.ViewModel.Abstract;
using Assistant.ViewModel.Documents.Filtering;
using Assistant.ViewModel.Abstract.Documents.Filtering.Items;
using Assistant.ViewModel.Abstract.Documents.Filtering;
using RENRILIO.Dialog;
using RENRILIO.ViewModel;
using MvvmCross.ViewModels;
using Assistant.Resources;

namespace Assistant.ViewModel.TransportDocuments.Filtering
{
    public class TransportDocumentsFilteringViewModel : FilteringViewModelBase<TradeDocumentsFilteringStateViewModel>
    {
        private FilteringAmountItemViewModel _filteringAmountItemViewModel;

        public TransportDocumentsFilteringViewModel(IDialog dialog)
            : base(dialog)
        {
        }

        /// <summary>
        /// The incoming types list is ignored, and the state always carries only Transport.
        /// </summary>
        protected override TradeDocumentsFilteringStateViewModel InstantiateFilteringStateViewModel(IList<DocumentType> types, IList<DocumentCompositeState> states, Author authorType)
        {
            IList<DocumentType> types2 = new List<DocumentType> { DocumentType.Transport };
            // This needs InitCategories to have run, because it reads the amount item created
            // there.
            return new TradeDocumentsFilteringStateViewModel(types2, states, authorType, FilteringDateItemViewModel.DateFrom, FilteringDateItemViewModel.DateTo, _filteringAmountItemViewModel.AmountFrom, _filteringAmountItemViewModel.AmountTo);
        }

        protected override TradeDocumentsFilteringStateViewModel GetCurrentFilteringStateViewModel()
        {
            var list = StatusItemViewModels.Where(x => x.IsSelected).Select(x => x.DocumentCompositeState).ToList();
            // This assumes at least one author item is selected, since First throws when none is.
            var author = AuthorItemViewModels.First(x => x.IsSelected).Author;
            return InstantiateFilteringStateViewModel(new List<DocumentType> { DocumentType.Transport }, list, author);
        }

        protected override void InitCategories()
        {
            base.InitCategories();
            // Missing stored amounts start the item at 0.
            _filteringAmountItemViewModel = new FilteringAmountItemViewModel(FilteringStateViewModel.AmountFrom.GetValueOrDefault(), FilteringStateViewModel.AmountTo.GetValueOrDefault(), LocalizationFacade);
            var fields = new FilteringAmountItemViewModel[] { _filteringAmountItemViewModel };
            var item = new ExpandableFilterItemViewModel(fields, Strings.FilteringAmount, null);
            // The amount category is appended after the categories the base class adds.
            FilteringCategories.Add(item);
        }

        protected override void ProduceSelectedFilters()
        {
            base.ProduceSelectedFilters();
            if (_filteringAmountItemViewModel != null)
            {
                decimal? amountFrom = _filteringAmountItemViewModel.AmountFrom;
                // For example, 100 and 500 yield the chip "100 - 500" followed by the currency
                // text. Bounds of 500 and 100, or 0 and 500, yield no chip.
                if (amountFrom.HasValue && amountFrom > 0)
                {
                    decimal? amountTo = _filteringAmountItemViewModel.AmountTo;
                    if (amountTo.HasValue && amountTo > 0)
                    {
                        amountFrom = _filteringAmountItemViewModel.AmountFrom;
                        decimal? amountTo2 = _filteringAmountItemViewModel.AmountTo;
                        if (amountFrom <= amountTo2 && amountFrom.HasValue && amountTo2.HasValue)
                        {
                            // Using the current count as the key places the chip last, and the
                            // chip carries the amount item so that clearing it can reset that
                            // item.
                            SelectedFilters.Add(SelectedFilters.Count, new FilterChipItemViewModel($"{_filteringAmountItemViewModel.AmountFromString} - {_filteringAmountItemViewModel.AmountToString} {Strings.CurrencyUahText}", FilterChipItemClearCommand, new MvxItemViewModel[1] { _filteringAmountItemViewModel }));
                        }
                    }
                }
            }
        }

        protected override bool CanSaveFilters()
        {
            // With no status selected, saving is refused whatever the amounts are.
            if (StatusItemViewModels.Any(x => x.IsSelected))
            {
                decimal? amountFrom = _filteringAmountItemViewModel.AmountFrom;
                if (!amountFrom.HasValue)
                {
                    amountFrom = _filteringAmountItemViewModel.AmountTo;
                    if (!amountFrom.HasValue)
                    {
                        // Both amounts being empty means there is no amount filter, which is
                        // valid.
                        return true;
                    }
                }
                amountFrom = _filteringAmountItemViewModel.AmountFrom;
                decimal? amountTo = _filteringAmountItemViewModel.AmountTo;
                // A half-filled range fails, because comparing with null gives false: 100 with no
                // upper bound is refused. A range of 0 to 500 is accepted here even though no chip
                // is shown for it.
                return amountFrom <= amountTo && amountFrom.HasValue && amountTo.HasValue;
            }
            return false;
        }

        protected override void InitFiltersFromState()
        {
            base.InitFiltersFromState();
            // The stored amounts are copied as nullable values, keeping empty bounds empty, before
            // listening resumes.
            _filteringAmountItemViewModel.AmountFrom = FilteringStateViewModel.AmountFrom;
            _filteringAmountItemViewModel.AmountTo = FilteringStateViewModel.AmountTo;
            SubscribeToPropertyChangedEvents();
        }

        protected override void UnsubscribeFromPropertyChangedEvents()
        {
            // Removes the same handler that SubscribeToPropertyChangedEvents adds, so the two
            // calls must stay paired.
            base.UnsubscribeFromPropertyChangedEvents();
            ((MvxNotifyPropertyChanged)_filteringAmountItemViewModel).PropertyChanged -= OnFilteringStateViewModelPropertyChanged;
        }

        protected override void SubscribeToPropertyChangedEvents()
        {
            base.SubscribeToPropertyChangedEvents();
            ((MvxNotifyPropertyChanged)_filteringAmountItemViewModel).PropertyChanged += OnFilteringStateViewModelPropertyChanged;
        }
    }
}
