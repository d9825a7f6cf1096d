/*
 * Shows the draft price tags waiting to be printed and turns them into print documents. The
 * repository's draft collection drives the list: each change to it rebuilds every row and
 * re-subscribes to every tag's property-change event, and both paths re-check whether printing is
 * allowed. Selecting one row, or applying to all rows, opens the format selection page and writes
 * the returned formats back through the labels facade. Printing creates documents from the current
 * entities, inserts each one, navigates to history and only then clears the draft list.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using Assistant.Collections;
using Assistant.Data.Application.Tabs;
using Assistant.Data.Dtos.Documents.Online.Filtering;
using Assistant.Data.Entities.Documents.Catalog;
using Assistant.Data.Entities.Documents.PriceLabels;
using Assistant.EventArgs;
using Assistant.Exceptions;
using Assistant.Extensions;
using Assistant.Facades;
using Assistant.Messages;
using Assistant.Repositories;
using Assistant.Resources;
using Assistant.ViewModel.Abstract;
using Assistant.ViewModel.Documents.ContextActions;
using Assistant.Mappers;
using RENRILIO;
using RENRILIO.Commands;
using RENRILIO.Extensions;
using RENRILIO.ViewModel;
using MvvmCross.WeakSubscription;

namespace Assistant.ViewModel.PriceTags
{
    public class PriceTagsToPrintViewModel : ChildWithRemovableItemsViewModel<MvxItemViewModel, PriceTagsToPrintItemViewModel>
    {
        private readonly IPriceLabelsSyncFacade _priceLabelsSyncFacade;
        private readonly IPriceLabelDocumentsSyncFacade _priceLabelDocumentsSyncFacade;
        private readonly IPriceTagsRepository _priceTagsRepository;
        private readonly IPriceLabelFormatsSyncFacade _priceLabelFormatsSyncFacade;
        /// <summary>
        /// One weak subscription per draft tag. The set is rebuilt on every collection change and
        /// kept here so the old set can be disposed before the new one is made.
        /// </summary>
        private IList<MvxWeakEventSubscription<MutablePriceTagEntity>> _priceTagPropertiesChangedSubscriptions;

        public PriceTagsToPrintViewModel(
            IPriceLabelsSyncFacade priceLabelsSyncFacade,
            IPriceLabelDocumentsSyncFacade priceLabelDocumentsSyncFacade,
            IPriceTagsRepository priceTagsRepository,
            IPriceLabelFormatsSyncFacade priceLabelFormatsSyncFacade) : base(priceLabelsSyncFacade)
        {
            _priceLabelsSyncFacade = priceLabelsSyncFacade;
            _priceLabelDocumentsSyncFacade = priceLabelDocumentsSyncFacade;
            _priceTagsRepository = priceTagsRepository;
            _priceLabelFormatsSyncFacade = priceLabelFormatsSyncFacade;

            // The subscription is added to Disposables so it ends with the view model. The two
            // lambdas tell the helper how to attach to CollectionChanged and how to detach from
            // it.
            _priceTagsRepository.MutablePriceTagsInDraft
                .SubscribeToEvent<SafeObservableCollection<MutablePriceTagEntity>, NotifyCollectionChangedEventArgs, NotifyCollectionChangedEventHandler>(
                    OnPriceTagsCollectionChanged,
                    (service, handler) => service.CollectionChanged += handler,
                    (service, handler) => service.CollectionChanged -= handler)
                .DisposeWith(Disposables);

            // Printing is gated by CanSendToPrint, which is re-queried whenever the rows or a
            // tag's properties change.
            SendToPrintCommand = new SafeAsyncCommand(SendToPrintAsync, CanSendToPrint);
            ApplySelectedFormatsToAllCommand = new SafeAsyncCommand(ApplySelectedFormatsToAllAsync);
            GoToHistoryCommand = new SafeAsyncCommand(GoToHistoryAsync);
            StartScanCommand = new SafeCommand(GoToScanTab);

            _priceTagPropertiesChangedSubscriptions = new List<MvxWeakEventSubscription<MutablePriceTagEntity>>();
        }

        #region Commands

        public ISafeAsyncCommand ApplySelectedFormatsToAllCommand { get; }

        public ISafeAsyncCommand SendToPrintCommand { get; }

        public ISafeAsyncCommand GoToHistoryCommand { get; }

        public ISafeCommand StartScanCommand { get; }

        #endregion

        #region Properties

        public override string RemoveAllConfirmationTitle => Strings.AreYouSureToDeleteAllItemsText;

        #endregion

        #region Base overrides

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();
            // ConfigureAwait(false) lets the two format loads that follow continue off the
            // original context. Formats are loaded only after the price tags.
            await _priceLabelsSyncFacade.LoadPriceTagsAsync().ConfigureAwait(false);
            await _priceLabelFormatsSyncFacade.LoadAllDefaultFormatsAsync();
            await _priceLabelFormatsSyncFacade.LoadAllFormatsAsync();
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            base.ViewDestroy(viewFinishing);

            // A destroy that is not finishing keeps the per-tag subscriptions, so they still fire
            // if the view is shown again.
            if (!viewFinishing)
            {
                return;
            }

            _priceTagPropertiesChangedSubscriptions.ForEach(s => s.Dispose());
            _priceTagPropertiesChangedSubscriptions.Clear();
        }

        /// <summary>
        /// Other item types get only the base handling. A print row opens format selection for just
        /// its own tag.
        /// </summary>
        protected override async Task SelectItemAsync(MvxItemViewModel itemViewModel)
        {
            await base.SelectItemAsync(itemViewModel);
            if (itemViewModel is PriceTagsToPrintItemViewModel priceTagsToPrintItemViewModel)
            {
                var eventArgs = new SelectedPriceTagFormatEventArgs(priceTagsToPrintItemViewModel.Entity);
                await SelectFormatsAndPrepareToSendToPrintAsync(eventArgs);
            }
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// The selection page returns null when it is closed without confirming, and in that case
        /// nothing is updated. Otherwise the returned formats are applied to the product id of
        /// every entity in args, and the override flag is passed through.
        /// </summary>
        private async Task SelectFormatsAndPrepareToSendToPrintAsync(SelectedPriceTagFormatEventArgs args)
        {
            var updatedSelectedFormats = await NavigationManager
                .NavigateAsync<SelectPriceTagFormatsViewModel, SelectedPriceTagFormatEventArgs,
                    IList<MutablePriceTagFormatEntity>>(args);
            if (updatedSelectedFormats is not null)
            {
                var productIds = args.Entities.Select(e => e.ProductId);

                await _priceLabelsSyncFacade
                    .UpdatePriceTagFormatsAsync(updatedSelectedFormats, productIds, args.ForceFormatsOverride)
                    .ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Any kind of change, whether add, remove or reset, rebuilds the whole list instead of
        /// applying the change step by step.
        /// </summary>
        private void OnPriceTagsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            LoadPriceTagsFromRepository();
            SubscribeToPriceTagsChanges();
        }

        private void SubscribeToPriceTagsChanges()
        {
            // The old subscriptions are disposed first, so a tag that stays in the collection is
            // not subscribed twice.
            _priceTagPropertiesChangedSubscriptions.ForEach(s => s.Dispose());
            _priceTagPropertiesChangedSubscriptions.Clear();
            _priceTagPropertiesChangedSubscriptions = _priceTagsRepository.MutablePriceTagsInDraft
                .Select(mutablePriceTag =>
                    mutablePriceTag.WeakSubscribe("PriceTagPropertiesChanged",
                        OnPriceTagPropertiesChanged))
                .ToList();
        }

        private void OnPriceTagPropertiesChanged(object sender, System.EventArgs e)
        {
            // A change to one tag's formats can flip whether every tag has at least one format.
            SendToPrintCommand.RaiseCanExecuteChanged();
        }

        #endregion

        #region Events handling

        private void LoadPriceTagsFromRepository()
        {
            // Null entries in the draft collection are skipped, so they get no row.
            var convertedPriceTagsToPrintItemViewModels = _priceTagsRepository.MutablePriceTagsInDraft
                .Where(x => x is not null)
                .Select(x => new PriceTagsToPrintItemViewModel(LocalizationFacade, x));

            ItemsCollection.ReplaceWith(convertedPriceTagsToPrintItemViewModels);
            SendToPrintCommand.RaiseCanExecuteChanged();
        }

        #endregion

        #region Helpers

        private async Task SendToPrintAsync()
        {
            // The entities are copied into a list on the calling thread before Task.Run, so the
            // background work does not enumerate the bound collection.
            var entities = ItemsCollection
                .OfType<PriceTagsToPrintItemViewModel>()
                .Select(itemViewModel => itemViewModel.Entity)
                .ToList();

            await Task.Run(async () =>
            {
                try
                {
                    var priceLabelEntities = await _priceLabelDocumentsSyncFacade.CreateDocumentsAsync(entities);

                    // If document creation returns nothing, the drafts are kept and no navigation
                    // happens.
                    if (priceLabelEntities.IsNotEmpty())
                    {
                        foreach (var priceLabelEntity in priceLabelEntities)
                        {
                            DocumentItemEntity<ActionType> documentItemEntity =
                                priceLabelEntity.ToDocumentItemEntity();
                            _priceLabelDocumentsSyncFacade.Insert(documentItemEntity);
                        }

                        // Navigating to history comes before the drafts are cleared.
                        GoToHistoryCommand?.Execute(true);

                        // removing all items should be the last op
                        await _priceLabelsSyncFacade.RemoveAllItemsAsync();
                    }
                }
                catch (UserAccessDeniedException e)
                {
                    // Only an access-denied failure is handled here, by navigation. Any other
                    // exception escapes Task.Run to the awaiting command.
                    await e.HandleAndNavigateAsync(NavigationManager);
                }
            });
        }

        /// <summary>
        /// For three tags with 2, 1 and 0 formats this returns false. An empty list returns true,
        /// because All is true on an empty sequence.
        /// </summary>
        private bool CanSendToPrint()
        {
            return ItemsCollection
                .OfType<PriceTagsToPrintItemViewModel>()
                .All(priceTagsToPrintItemViewModel => priceTagsToPrintItemViewModel.SelectedFormats.Count > 0);
        }

        /// <summary>
        /// Every row's entity goes into one args object, so the returned formats are applied to all
        /// listed products at once.
        /// </summary>
        private async Task ApplySelectedFormatsToAllAsync()
        {
            var eventArgs = new SelectedPriceTagFormatEventArgs(ItemsCollection
                .OfType<PriceTagsToPrintItemViewModel>()
                .Select(itemViewModel => itemViewModel.Entity)
                .ToList());

            await SelectFormatsAndPrepareToSendToPrintAsync(eventArgs);
        }

        private Task GoToHistoryAsync()
        {
            return NavigationManager.NavigateAsync<PriceTagsHistoryViewModel>();
        }

        private void GoToScanTab()
        {
            // Asks the root shell, through the messenger, to switch to the Scan tab.
            Messenger.Publish(new ChangeSelectedTabMessage(this, RootTab.Scan, null));
        }

        #endregion
    }
}
