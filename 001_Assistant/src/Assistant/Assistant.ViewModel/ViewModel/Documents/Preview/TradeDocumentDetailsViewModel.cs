/*
 * Loads a trade document through the sync facade unless one is already held. It then builds a list
 * whose first row is a document info row, followed by one row per purchased product. It also
 * formats the total and discount and allows editing only for users with the DocumentWrite
 * permission when the document is in the Created state. Context actions are built lazily on first
 * access. Editing runs on a clone in a separate screen; a non-null result replaces the held
 * entity, marks the screen as updated and runs ReloadCommand, and closing then hands that entity
 * back to the caller.
 */
using Assistant.Data.Application.CartCheckout;
using Assistant.Facades;
using Assistant.Factories.ApplicationElements;
using Assistant.ViewModel.Abstract.Documents.ContextActions;
using Assistant.ViewModel.Documents.ContextActions;
using Assistant.ViewModel.Documents.Editing;
using Assistant.EventArgs;
using RENRILIO.Commands;
using RENRILIO.Dialog;
using RENRILIO.Exceptions;
using RENRILIO.ViewModel;
using MvvmCross.ViewModels;
using System.Linq;

namespace Assistant.ViewModel.Documents.Preview
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Assistant.ViewModel.Abstract.Documents.Preview;
    using Assistant.Collections;
    using Data.Entities.Assortment.Goods.Product;
    using Data.Entities.Documents;
    using Data.Entities.Documents.Catalog;
    using Data.Entities.Documents.Sales;
    using Data.Entities.User;
    using Data.Enums;
    using Data.Enums.Catalog;
    using Exceptions;
    using Extensions;
    using Managers;
    using Resources;
    using More;

    /// <summary>
    /// Sales detail view model.
    /// </summary>
    public class TradeDocumentDetailsViewModel : DocumentsDetailsBaseViewModel<DocumentItemEntity<ActionType>, IBaseDocumentEntity, ActionType>
    {
        private readonly ITradeDocumentsSyncFacade _tradeDocumentsSyncFacade;
        private readonly IUserContext _userContext;
        private readonly IApplicationElementsFactory _applicationElementsFactory;
        /// <summary>
        /// Null until loaded or returned from editing; InitializeAsync fetches only while it is
        /// null, so an edited entity is kept rather than fetched again.
        /// </summary>
        private BaseTradeDocumentEntity _documentEntity;
        /// <summary>
        /// Set only after a successful edit; it decides what CloseAsync returns and is saved to the
        /// state bundle.
        /// </summary>
        private bool _isUpdated;
        /// <summary>
        /// Created on the first read of ContextActionsAwareViewModel and reused afterwards.
        /// </summary>
        private TradeDocumentContextActionsAwareViewModel<DocumentItemEntity<ActionType>> _contextActionsAwareViewModel;

        /// <inheritdoc />
        public TradeDocumentDetailsViewModel(ITradeDocumentsSyncFacade tradeDocumentsSyncFacade,
            IUserContext userContext,
            IApplicationElementsFactory applicationElementsFactory,
            IDialog dialog) : base(dialog)
        {
            _tradeDocumentsSyncFacade = tradeDocumentsSyncFacade;
            _userContext = userContext;
            _applicationElementsFactory = applicationElementsFactory;

            StartEditingCommand = new SafeAsyncCommand(StartEditingAsync);

            ItemsCollection = new SafeObservableCollection<MvxItemViewModel>();
            PhoneCopiedInteraction = new MvxInteraction();
        }

        /// <summary>
        /// Shows context action before load.
        /// Options: editing, deleting and adding to cart This method can only show context action before loading. When loading, use the <see cref="ISignalContextActions"/>.
        /// The advantage is that when you unload a generic document, such as Order, but can work with it through a common interface.
        /// </summary>
        public ContextActionsAwareViewModel<DocumentItemEntity<ActionType>, DocumentItemEntity<ActionType>, ActionType> ContextActionsAwareViewModel
        {
            get
            {
                // Built once; the lambdas read fields at call time, so they see the entity loaded
                // later.
                if (_contextActionsAwareViewModel == null)
                    _contextActionsAwareViewModel = new TradeDocumentContextActionsAwareViewModel<DocumentItemEntity<ActionType>>(
                        Dialog,
                        _tradeDocumentsSyncFacade,
                        null,
                        (selectedIndex) =>
                        {
                            // With no context actions model the result is null, and null fails the
                            // == false check below.
                            var isMarkedAsDeleted = _contextActionsAwareViewModel?.IsMarkedAsDeleted(selectedIndex);

                            // An item action is allowed only when the document's composite status
                            // is Created and the selected item is not marked as deleted.
                            return _documentEntity?.DocumentState.CompositeStateEntity?.CompositeStatus == DocumentCompositeState.Created
                                && isMarkedAsDeleted == false;
                        },
                        ReloadCommand,
                        Array.Empty<ActionType>(),
                        null,
                        null,
                        null,
                        _ => DocumentItemEntity,
                        GetIndex);


                // Maps any entity to index 0.
                int GetIndex(IDocumentItemEntity<ActionType> entity) => 0;

                return _contextActionsAwareViewModel;
            }
        }

        /// <summary>
        /// Start editing command.
        /// </summary>
        public ISafeAsyncCommand StartEditingCommand { get; }

        /// <summary>
        /// Total price formatted.
        /// </summary>
        public string TotalPrice { get; private set; }

        /// <summary>
        /// Discount.
        /// </summary>
        public string Discount { get; private set; }

        /// <summary>
        /// Items collection.
        /// </summary>
        public SafeObservableCollection<MvxItemViewModel> ItemsCollection { get; }

        public string Title => FullNumber?.GetDocumentFormattedTitle();

        /// <summary>
        /// Prefers the name of the catalog item and falls back to the loaded entity, so a title can
        /// exist before loading finishes.
        /// </summary>
        public string FullNumber => DocumentItemEntity?.Name ?? _documentEntity?.Name;

        /// <summary>
        /// Uses the same fallback order for the date and gives an empty string when neither has
        /// one.
        /// </summary>
        public string CreatedAt => (DocumentItemEntity?.DateOfCreation ?? _documentEntity?.DateOfCreation)
                                    ?.GetFormattedCreationDate() ?? string.Empty;

        /// <summary>
        /// Stays false until InitializeAsync has checked permission and state.
        /// </summary>
        public bool IsEditingEnabled { get; private set; }

        /// <summary>
        /// Interaction raises when product is copied.
        /// </summary>
        public MvxInteraction PhoneCopiedInteraction { get; }

        /// <inheritdoc />
        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();

            // Waits 100 ms after base initialization before loading the document.
            await Task.Delay(100);

            try
            {
                // Fetched by DocumentType and DocumentId only when no entity is held yet, for
                // example after an edit.
                if (_documentEntity == null)
                    _documentEntity = await _tradeDocumentsSyncFacade.GetDocumentAsync(DocumentType, DocumentId);


                var marketId = (await _userContext.GetCurrentUserAsync()).MarketId;

                // Only documents carrying client info pass the buyer-profile flag from the cart
                // checkout info; other documents pass null.
                if (_documentEntity is IClientInfoEntity)
                {
                    var cartCheckOutInfo = _applicationElementsFactory.GetCartCheckOutInfo();
                    InitCollection(_documentEntity, marketId, cartCheckOutInfo.IsBuyerProfileAvailable);
                }
                else
                {
                    InitCollection(_documentEntity, marketId);
                }

                TotalPrice = $"{_documentEntity?.TotalPriceWithNds.ToPriceFormattedString()} {Strings.CurrencyUahText}";

                // Discount is set only for a positive total discount, so with zero discount it
                // keeps its previous value, null at first.
                if (_documentEntity?.TotalDiscount > 0)
                {
                    Discount = $"{_documentEntity.TotalDiscount.ToPriceFormattedString()} {Strings.CurrencyUahText}";

                    await RaisePropertyChanged(nameof(Discount));
                }

                var userPermissions = _userContext.GetCurrentUserPermissions();

                // A null permission set gives null here, and null == true is false, so editing
                // stays off.
                if (userPermissions.UserAccessPermissions?.HasFlag(UserAccessPermission.DocumentWrite) == true)
                {
                    IsEditingEnabled = _documentEntity?.DocumentState.CompositeStateEntity.CompositeStatus ==
                                       DocumentCompositeState.Created;
                }
                else
                {
                    IsEditingEnabled = false;
                }

                // Notifies the view of every computed property once loading is complete.
                await RaiseAllPropertiesChanged();
            }
            catch (UserAccessDeniedException e)
            {
                await e.HandleAndNavigateAsync(NavigationManager, this);
            }
            catch (NotFoundException)
            {
                // The message names the catalog item or, without one, the document ID, in upper
                // case.
                await Dialog.ShowAsync(Strings.ErrorTitle,
                    string.Format(Strings.DocumentSearchByScanNotFound,
                        (DocumentItemEntity?.Name ?? DocumentId.ToString()).ToUpper()),
                    "Ок");

                // Closes the screen once the user has dismissed the dialog.
                CloseCommand.Execute(null);
            }
        }

        /// <summary>
        /// The caller receives the document only after an edit; otherwise the screen closes with no
        /// result.
        /// </summary>
        protected override Task CloseAsync() => _isUpdated
            ? NavigationManager.CloseAsync(this, _documentEntity)
            : NavigationManager.CloseAsync(this);

        protected override void SaveStateToBundle(IMvxBundle bundle)
        {
            base.SaveStateToBundle(bundle);

            // Stored as text, and ReloadFromBundle reads it back with bool.Parse under the same
            // key.
            bundle.Data[nameof(_isUpdated)] = _isUpdated.ToString();
        }

        protected override void ReloadFromBundle(IMvxBundle state)
        {
            base.ReloadFromBundle(state);

            _isUpdated = bool.Parse(state.Data[nameof(_isUpdated)]);
        }

        private void InitCollection(BaseTradeDocumentEntity documentEntity, long? marketId, bool? isBuyerProfileAvailable = null)
        {
            // Every item must be a PurchasedProductEntity, or the cast throws when the list is
            // built; null Items yields an empty product list.
            var items = documentEntity.Items
                ?.Cast<PurchasedProductEntity>()
                .Select(item => new TradeDocumentDetailsItemViewModel(LocalizationFacade, item));

            var itemViewModels = new List<MvxItemViewModel>(items ?? Array.Empty<TradeDocumentDetailsItemViewModel>());

            // The info row always sits at index 0; three products give four rows.
            itemViewModels.Insert(0, GetDocumentInfoViewModel(documentEntity, marketId, isBuyerProfileAvailable));

            // Replaces the whole contents in a single operation.
            ItemsCollection.ReplaceWith(itemViewModels);
        }

        /// <summary>
        /// The info row receives callbacks for showing the barcode and for phone copying, plus this
        /// view model, the market ID and the buyer-profile flag.
        /// </summary>
        private TradeDocumentInfoItemViewModel GetDocumentInfoViewModel(
            BaseTradeDocumentEntity documentEntity,
            long? marketId,
            bool? isBuyerProfileAvailable = null) => new(documentEntity,
            ShowBarcodeAsync,
            LocalizationFacade,
            NavigationManager,
            Dialog,
            OnPhoneCopied,
            this,
            marketId,
            isBuyerProfileAvailable);

        /// <summary>
        /// When form is opened by fullscreen. It is necessary to show the barcode after double taping on barcode image
        /// </summary>
        private Task ShowBarcodeAsync(string barcode) => NavigationManager
            .NavigateAsync<FullScreenBarcodeViewModel, string>(barcode);

        private async Task StartEditingAsync()
        {
            // The edit screen gets a clone; the held entity is replaced only by the result it
            // returns.
            var orderEntityClone = _documentEntity.Clone();

            var updatedOrder = await NavigationManager.NavigateAsync<TradeDocumentEditDetailsViewModel, EditDocumentEventArgs, BaseTradeDocumentEntity>(
                new EditDocumentEventArgs(EditingMode.Regular, orderEntityClone));

            // A null result means nothing was saved, so state and list stay as they were.
            if (updatedOrder != null)
            {
                _isUpdated = true;
                _documentEntity = updatedOrder;

                // Rebuilds the screen from the entity just returned by editing.
                await ReloadCommand.ExecuteAsync();
            }
        }

        /// <summary>
        /// Signals the view that a phone number was copied.
        /// </summary>
        private void OnPhoneCopied() => PhoneCopiedInteraction.Raise();
    }
}
