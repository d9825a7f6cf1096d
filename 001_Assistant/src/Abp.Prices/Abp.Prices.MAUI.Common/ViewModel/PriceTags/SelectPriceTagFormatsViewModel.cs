/*
 * Lets the user pick price tag formats and quantities for cloned copies of one or more tags, then
 * returns the chosen formats to the caller. Prepare must run before InitializeAsync: it clones the
 * incoming entities and picks the starting selection, which is the default formats when overriding
 * and otherwise the first tag's formats. InitializeAsync builds an immutable master list of format
 * rows. Filtering narrows that list and regroups it into preferred and other sections. Quantity
 * changes edit the format entities and enable confirming, and confirming returns every format with
 * a positive quantity, after asking first when existing formats would be overridden.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Threading.Tasks;
using Assistant.Collections;
using Assistant.Data.Dtos.Documents.Online.Filtering;
using Assistant.Data.Entities.Documents.PriceLabels;
using Assistant.EventArgs;
using Assistant.Extensions;
using Assistant.Facades;
using Assistant.Mappers;
using Assistant.Resources;
using Assistant.ViewModel.Abstract;
using RENRILIO;
using RENRILIO.Commands;
using RENRILIO.Dialog;
using RENRILIO.Extensions;
using RENRILIO.ViewModel;

namespace Assistant.ViewModel.PriceTags
{
    public class SelectPriceTagFormatsViewModel : PageViewModel<SelectedPriceTagFormatEventArgs, IList<MutablePriceTagFormatEntity>>
    {
        private readonly IPriceLabelFormatsSyncFacade _priceLabelFormatsSyncFacade;
        private readonly IDialog _dialog;

        /// <summary>
        /// Shared by every row, so each row's quantity change comes back to
        /// OnFormatQuantityChanged.
        /// </summary>
        private readonly ISafeCommand<SelectedPriceTagFormatQuantityEventArgs> _formatQuantityChangedCommand;
        /// <summary>
        /// Holds clones, so edits made on this page do not touch the caller's entities. The caller
        /// applies only the returned formats.
        /// </summary>
        private readonly IList<MutablePriceTagEntity> _priceTagEntities;

        private bool _hasChanges;
        private bool _forceFormatOverride;
        private string _searchQuery;
        /// <summary>
        /// The unfiltered rows. Every filter starts from this list, so rows and their quantities
        /// are kept across searches.
        /// </summary>
        private IImmutableList<PriceTagFormatItemViewModel> _allFormatItemViewModels;
        private IList<MutablePriceTagFormatEntity> _selectedFormats;

        public SelectPriceTagFormatsViewModel(IPriceLabelFormatsSyncFacade priceLabelFormatsSyncFacade, IDialog dialog)
        {
            _priceLabelFormatsSyncFacade = priceLabelFormatsSyncFacade;
            _dialog = dialog;
            _priceTagEntities = new List<MutablePriceTagEntity>();

            _formatQuantityChangedCommand = new SafeCommand<SelectedPriceTagFormatQuantityEventArgs>(OnFormatQuantityChanged);
            FilterFormatsCommand = new SafeCommand<string>(OnFilterFormats);
            SelectFormatsCommand = new SafeAsyncCommand(SelectFormatsAsync, CanSelectFormats);

            ItemsList = new SafeObservableCollection<ExpandableFilterItemViewModel>();
        }
        
        public SafeObservableCollection<ExpandableFilterItemViewModel> ItemsList { get; set; }

        public string SearchQuery
        {
            get => _searchQuery;
            set
            {
                // Filtering runs only when the value actually changes.
                if (SetProperty(ref _searchQuery, value))
                {
                    FilterFormatsCommand.Execute(_searchQuery);
                }
            }
        }

        public ISafeCommand<string> FilterFormatsCommand { get; }

        public ISafeAsyncCommand SelectFormatsCommand { get; }

        public override void Prepare(SelectedPriceTagFormatEventArgs args)
        {
            _forceFormatOverride = args.ForceFormatsOverride;
            foreach (MutablePriceTagEntity sourceEntity in args.Entities)
            {
                MutablePriceTagEntity mutablePriceTagEntity = sourceEntity.Clone();
                _priceTagEntities.Add(mutablePriceTagEntity);
            }

            // First() throws if args has no entities. With several entities and no override, only
            // the first tag's formats seed the selection.
            _selectedFormats = _forceFormatOverride
                ? _priceLabelFormatsSyncFacade.GetDefaultFormats()
                : _priceTagEntities.First().SelectedFormats;
        }

        #region Base overrides

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();

            IEnumerable<IPriceTagFormatEntity> allFormatsAndMarkOnlySelected
                = _priceLabelFormatsSyncFacade.GetAllFormatsAndMarkOnlySelected(_selectedFormats);

            // Rows with a quantity come first, then rows are sorted by name. For example, A(0),
            // B(2), C(1) becomes B, C, A.
            _allFormatItemViewModels = allFormatsAndMarkOnlySelected
                .Select(formatEntity =>
                    new PriceTagFormatItemViewModel(_priceTagEntities.First(), formatEntity, _formatQuantityChangedCommand))
                .OrderByDescending(f => f.Quantity > 0)
                .ThenBy(f => f.Name)
                .ToImmutableList();

            InitPriceTagsCollection(_allFormatItemViewModels);
        }

        protected override Task CloseAsync()
        {
            // Closing without confirming returns null, which the caller treats as no change.
            return NavigationManager.CloseAsync<IList<MutablePriceTagFormatEntity>>(this, null);
        }

        #endregion

        #region Helpers

        private void InitPriceTagsCollection(IEnumerable<PriceTagFormatItemViewModel> items)
        {
            var preferredIds = _priceLabelFormatsSyncFacade.Entities
                .Where(p => p.IsPreferred)
                .Select(p => p.FormatTypeId)
                .ToList();
            // Preferred ids come from facade entities marked IsPreferred. When no row matches, a
            // single "other" group holds every row.
            var preferredItems = items.Where(p => preferredIds.Contains(p.Entity.FormatTypeId)).ToList();

            if (preferredItems.IsNotEmpty())
            {
                var otherItems = items.Except(preferredItems).ToList();
                ItemsList.ReplaceWith(
                [
                    new ExpandableFilterItemViewModel(preferredItems, Strings.MyPreferredPriceTagFormats),
                    new ExpandableFilterItemViewModel(otherItems, Strings.OtherPriceTagFormats)
                ]);
            }
            else
            {
                ItemsList.ReplaceWith([new ExpandableFilterItemViewModel(items, Strings.OtherPriceTagFormats)]);
            }

            RaisePropertyChanged(() => ItemsList);
        }

        private void OnFilterFormats(string searchQuery)
        {
            string trimmedSearchQuery = searchQuery.Trim();
            
            IEnumerable<PriceTagFormatItemViewModel> filteredFormats;
            
            if (trimmedSearchQuery.IsEmpty())
            {
                filteredFormats = _allFormatItemViewModels;
            }
            else
            {
                // A case-insensitive substring match on the name. Matches are sorted by name only,
                // so the selected-first order is not kept while searching.
                filteredFormats = _allFormatItemViewModels
                    .Where(f => f.Name.IsNotEmpty() && f.Name.Contains(trimmedSearchQuery, StringComparison.InvariantCultureIgnoreCase))
                    .OrderBy(f => f.Name)
                    .ToList();
            }
            
            InitPriceTagsCollection(filteredFormats);
        }

        private void OnFormatQuantityChanged(SelectedPriceTagFormatQuantityEventArgs eventArgs)
        {
            eventArgs.MutablePriceTagFormatEntity.AddQuantity(eventArgs.Count);

            // Any quantity change marks the page as changed, even one that brings a quantity back
            // to where it started, and confirming then stays enabled.
            _hasChanges = true;

            SelectFormatsCommand.RaiseCanExecuteChanged();
        }

        private bool CanSelectFormats() => _hasChanges;

        private async Task SelectFormatsAsync()
        {
            // Formats with zero quantity are dropped, so the result can be an empty list rather
            // than null.
            var updatedSelectedFormats = _allFormatItemViewModels
                .Where(format => format.Quantity > 0)
                .Select(f => f.Entity)
                .ToList();

            if (!_forceFormatOverride)
            {
                await NavigationManager.CloseAsync(this, updatedSelectedFormats);
                return;
            }

            // When overriding, the user must confirm. Answering No closes through the close
            // command instead of returning the selection.
            var result = await _dialog.ShowYesNoAsync(string.Empty, Strings.OverrideExistingPriceTagsFormatsConfirmationText, Strings.YesTitle, Strings.NoTitle);
            
            if (result)
            {
                await NavigationManager.CloseAsync(this, updatedSelectedFormats);
            }
            else
            {
                await CloseCommand.ExecuteAsync(false);
            }
        }

        #endregion
    }
}
