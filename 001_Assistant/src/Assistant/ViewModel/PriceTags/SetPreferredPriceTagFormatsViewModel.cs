/*
 * Screen for choosing preferred price-tag formats. After loading default and all formats from the
 * sync facade, it lists them sorted by name. A tap toggles a row and records the new flag by
 * format type id in a pending map. Filtering rebuilds the rows from the facade's entities, first
 * copying pending flags onto matching entities so the new rows show them. Saving copies the
 * pending map onto the facade's entities, asks the facade to save, and closes the screen; a Reset
 * from the facade's collection event also rebuilds the rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assistant.Collections;
using Assistant.Data.Entities.Documents.PriceLabels;
using Assistant.EventArgs;
using Assistant.Extensions;
using Assistant.Facades;
using Assistant.ViewModel.Abstract;
using RENRILIO.Commands;
using RENRILIO.Extensions;
using RENRILIO.ViewModel.Abstract;

namespace Assistant.ViewModel.PriceTags
{
    public class SetPreferredPriceTagFormatsViewModel : ChildViewModel
    {
        private readonly IPriceLabelFormatsSyncFacade _priceTagsSyncFacade;
        /// <summary>
        /// Pending flags by format type id; a later toggle of the same id overwrites the earlier
        /// one, and entries are never removed, so a format toggled twice keeps an entry equal to
        /// its starting flag.
        /// </summary>
        private readonly Dictionary<long?, bool> _temporaryChangedPriceTagFormats;
        private string _priceTagsSearchQuery;

        public SetPreferredPriceTagFormatsViewModel(IPriceLabelFormatsSyncFacade priceTagsSyncFacade)
        {
            _priceTagsSyncFacade = priceTagsSyncFacade;

            _temporaryChangedPriceTagFormats = new Dictionary<long?, bool>();

            // The subscription is added to Disposables, so the handler is detached when those are
            // disposed.
            _priceTagsSyncFacade
                .SubscribeToEvent<IPriceLabelFormatsSyncFacade, PaginatedCollectionChangedEventArgs<PriceTagFormatEntity>, EventHandler<PaginatedCollectionChangedEventArgs<PriceTagFormatEntity>>>(
                    handler: OnPriceTagsCollectionChanged,
                    addHandler: (service, handler) => service.CollectionChanged += handler,
                    removeHandler: (service, handler) => service.CollectionChanged -= handler)
                .DisposeWith(Disposables);

            PriceTagsCollection = new SafeObservableCollection<PriceTagItemViewModel>();

            SelectPriceTagCommand = new SafeCommand<PriceTagItemViewModel>(OnPriceTagSelected);
            FilterPriceTagsCommand = new SafeCommand<string>(FilterPriceTags);
            SaveCommand = new SafeAsyncCommand(SavePriceTagsAsync);
        }

        public SafeObservableCollection<PriceTagItemViewModel> PriceTagsCollection { get; protected set; }

        public string PriceTagsSearchQuery
        {
            get => _priceTagsSearchQuery;
            set
            {
                // Filtering runs only when the query actually changes; setting the same text again
                // does nothing.
                if (SetProperty(ref _priceTagsSearchQuery, value))
                {
                    FilterPriceTagsCommand.Execute(_priceTagsSearchQuery);
                }
            }
        }

        public ISafeCommand<PriceTagItemViewModel> SelectPriceTagCommand { get; }

        public ISafeCommand<string> FilterPriceTagsCommand { get; }

        public ISafeAsyncCommand SaveCommand { get; }

        protected override async System.Threading.Tasks.Task InitializeAsync()
        {
            await base.InitializeAsync();

            await _priceTagsSyncFacade.LoadAllDefaultFormatsAsync();
            await _priceTagsSyncFacade.LoadAllFormatsAsync();
            InitPriceTagsCollection(_priceTagsSyncFacade.Entities);
        }

        private void OnPriceTagSelected(PriceTagItemViewModel priceTagItem)
        {
            // The row is flipped first and its new value recorded; e.g. a row shown selected
            // stores false after one tap and true after a second.
            priceTagItem.IsSelected = !priceTagItem.IsSelected;

            // Rows are matched to entities by comparing the row Id with FormatTypeId; a row with
            // no matching entity changes only on screen.
            var tmpPriceTag = _priceTagsSyncFacade.Entities.FirstOrDefault(p => p.FormatTypeId == priceTagItem.Id);
            if (tmpPriceTag != null)
            {
                _temporaryChangedPriceTagFormats[tmpPriceTag.FormatTypeId] = priceTagItem.IsSelected;
            }
        }

        private void FilterPriceTags(string priceTagsSearchQuery = null)
        {
            IEnumerable<PriceTagFormatEntity> priceTagsEntities = _priceTagsSyncFacade.Entities;

            // When the query has text, it is trimmed and must appear in the name ignoring case;
            // entities with no name never match.
            if (priceTagsSearchQuery.IsNotEmpty())
            {
                var trimmedQuery = priceTagsSearchQuery.Trim();
                priceTagsEntities = priceTagsEntities.Where(p => p.Name?.Contains(trimmedQuery, StringComparison.InvariantCultureIgnoreCase) ?? false);
            }

            if (_temporaryChangedPriceTagFormats.IsNotEmpty())
            {
                // Pending flags are written straight onto the matching entities so the rebuilt
                // rows carry them; only entities that pass the filter are touched here.
                _temporaryChangedPriceTagFormats.ForEach(tmp =>
                {
                    var entity = priceTagsEntities.FirstOrDefault(p => p.FormatTypeId == tmp.Key);
                    if (entity != null)
                    {
                        entity.IsPreferred = tmp.Value;
                    }
                });
            }

            InitPriceTagsCollection(priceTagsEntities);
        }

        private void InitPriceTagsCollection(IEnumerable<PriceTagFormatEntity> priceTagsEntities)
        {
            // The null check matters because the facade event subscription is made in the
            // constructor before this collection is created.
            var collection = priceTagsEntities.OrderBy(p => p.Name).Select(p => new PriceTagItemViewModel(p)).ToList();
            PriceTagsCollection?.ReplaceWith(collection);
        }

        private async System.Threading.Tasks.Task SavePriceTagsAsync()
        {
            // The save call is given no data, so the pending flags are put onto the facade's
            // entities before it runs.
            ApplyChanges();

            await _priceTagsSyncFacade.SavePreferredPriceTagFormatsAsync();

            await NavigationManager.CloseAsync(this);
        }

        private void OnPriceTagsCollectionChanged(object sender, PaginatedCollectionChangedEventArgs<PriceTagFormatEntity> e)
        {
            // Only Reset rebuilds the rows; other collection actions leave them as they are.
            if (e.NotifyCollectionChangedEventArgs.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Reset)
            {
                InitPriceTagsCollection(e.Entities);
            }
        }

        private void ApplyChanges()
        {
            foreach (var tmp in _temporaryChangedPriceTagFormats)
            {
                var entity = _priceTagsSyncFacade.Entities.FirstOrDefault(p => p.FormatTypeId == tmp.Key);
                if (entity != null)
                {
                    entity.IsPreferred = tmp.Value;
                }
            }
        }
    }
}
