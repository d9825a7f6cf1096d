/*
 * Detail screen for one price-label document. Initialization loads the full entity by DocumentId,
 * raises change notifications for the header properties, and fills the list with an info row
 * followed by one product row per label item. The header properties read the DocumentItemEntity
 * supplied by navigation first and the loaded entity second. A missing document shows an error
 * dialog and closes the screen; an access-denied error is handed to its own navigation handler.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Assistant.Collections;
using Assistant.Data.Entities.Documents.Catalog;
using Assistant.Data.Entities.Documents.PriceLabels;
using Assistant.Exceptions;
using Assistant.Extensions;
using Assistant.Mappers;
using Assistant.Managers;
using Assistant.Resources;
using Assistant.ViewModel.Abstract.Documents.ContextActions;
using Assistant.ViewModel.Abstract.Documents.Preview;
using Assistant.ViewModel.Documents.ContextActions;
using Assistant.Data.Entities.Documents;
using RENRILIO.Dialog;
using RENRILIO.Extensions;
using RENRILIO.ViewModel;

namespace Assistant.ViewModel.PriceTags.Preview
{
    public class PriceTagsHistoryDetailsViewModel : DocumentsDetailsBaseViewModel<DocumentItemEntity<ActionType>, DocumentItemEntity<ActionType>, ActionType>
    {
        private readonly Managers.IPriceLabelsManager _priceLabelsManager;
        private readonly Facades.IPriceLabelDocumentsSyncFacade _priceLabelDocumentsSyncFacade;

        /// <summary>
        /// Null until InitializeAsync loads it; the header properties and the context-actions
        /// entity selector use it only when DocumentItemEntity is null.
        /// </summary>
        private PriceLabelEntity _priceLabelEntity;

        public PriceTagsHistoryDetailsViewModel(Managers.IPriceLabelsManager priceLabelsManager, Facades.IPriceLabelDocumentsSyncFacade priceLabelDocumentsSyncFacade, IDialog dialog)
            : base(dialog)
        {
            _priceLabelsManager = priceLabelsManager;
            _priceLabelDocumentsSyncFacade = priceLabelDocumentsSyncFacade;

            ItemsCollection = new SafeObservableCollection<MvxItemViewModel>();
        }

        /// <summary>
        /// A new context-actions view model is built on every read of this property; its entity
        /// selector ignores the index and returns the navigation entity or, failing that, the
        /// loaded one.
        /// </summary>
        public ContextActionsAwareViewModel<DocumentItemEntity<ActionType>, IDocumentItemEntity<ActionType>, ActionType> ContextActionsAwareViewModel => new PriceTagsContextActionsAwareViewModel<IDocumentItemEntity<ActionType>>(
            Dialog,
            _priceLabelDocumentsSyncFacade,
            null,
            null,
            null,
            index => (IDocumentItemEntity<ActionType>)DocumentItemEntity ?? _priceLabelEntity,
            GetIndexFunc);

        public string Title => FullNumber?.GetDocumentFormattedTitle(true);

        public string FullNumber => DocumentItemEntity?.Name ?? _priceLabelEntity?.Name;

        public string CreatedAt => DocumentItemEntity?.DateOfCreation.GetFormattedCreationDate() ?? _priceLabelEntity?.DateOfCreation.GetFormattedCreationDate();

        public SafeObservableCollection<MvxItemViewModel> ItemsCollection { get; }

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();

            await Task.Delay(100);

            try
            {
                _priceLabelEntity = await _priceLabelsManager.GetDocumentAsync(DocumentId);

                // The header values could be read before the entity arrived, so the bindings are
                // told to read them again.
                await RaisePropertyChanged(nameof(Title));
                await RaisePropertyChanged(nameof(FullNumber));
                await RaisePropertyChanged(nameof(CreatedAt));

                var collection = new List<MvxItemViewModel>();

                if (_priceLabelEntity.Items.IsNotEmpty())
                {
                    collection.AddRange(_priceLabelEntity.Items.Select(mutablePriceTagEntity => new PriceTagsHistoryDetailsItemViewModel(LocalizationFacade, PriceTagMapper.MapToProduct(mutablePriceTagEntity))));
                }

                // The info row goes in at index 0 after the items are added, so it heads the list,
                // and it is the only row when the label has no items.
                collection.Insert(0, new PriceTagInfoItemViewModel(_priceLabelEntity, LocalizationFacade));
                
                await ItemsCollection.ReplaceWithAsync(collection);
            }
            catch (UserAccessDeniedException exception)
            {
                await exception.HandleAndNavigateAsync(NavigationManager, this);
            }
            catch (RENRILIO.Exceptions.NotFoundException)
            {
                // The dialog names the document by its navigation name or, without one, by its id,
                // upper-cased.
                await Dialog.ShowAsync(Strings.ErrorTitle, string.Format(Strings.DocumentSearchByScanNotFound, (DocumentItemEntity?.Name ?? DocumentId.ToString()).ToUpper()), "Ок");
                 
                CloseCommand.Execute(null);
            }
        }

        /// <summary>
        /// Every entity maps to index 0.
        /// </summary>
        private int GetIndexFunc(IDocumentItemEntity<ActionType> entity)
        {
            return 0;
        }
    }
}
