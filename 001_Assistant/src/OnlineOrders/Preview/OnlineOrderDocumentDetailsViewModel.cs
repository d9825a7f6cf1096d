/*
 * Shows one online order's details page. Initialization loads the details by DocumentId unless
 * they are already cached, then builds the row list and the primary and secondary process actions.
 * Status changes made through context actions, and goods gathered successfully, both pass new
 * details to UpdateDocumentAsync, which replaces the cache, rebuilds everything and flags the page
 * as updated, so closing hands the new details back to the caller. A 1C comment overlay is shown
 * or hidden through HasComment1C and Comment1C.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Assistant.Collections;
using Assistant.Data.Entities.Documents.Online;
using Assistant.Data.Entities.Documents.Online.Details;
using Assistant.Data.Entities.Documents.Sales;
using Assistant.Data.Enums.OnlineDocuments;
using Assistant.Data.Enums.OnlineOrders;
using Assistant.Exceptions;
using Assistant.Extensions;
using Assistant.Facades;
using Assistant.Managers;
using Assistant.Managers.OnlineOrders;
using Assistant.Providers.Dialog;
using Assistant.Resources;
using Assistant.ViewModel.Abstract.Documents.ContextActions;
using Assistant.ViewModel.Abstract.Documents.Preview;
using Assistant.ViewModel.More;
using Assistant.ViewModel.OnlineOrders.Preview.Gathering;
using Assistant.ViewModel.OnlineOrders.Preview.Items;
using RENRILIO.Commands;
using RENRILIO.Dialog;
using RENRILIO.Exceptions;
using RENRILIO.IoC.Abstract;
using RENRILIO.ViewModel;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using MvvmCross.ViewModels;

namespace Assistant.ViewModel.OnlineOrders.Preview
{
    /// <summary>
    /// Online order detail view model.
    /// </summary>
    public class OnlineOrderDocumentDetailsViewModel : DocumentsDetailsBaseViewModel<OnlineOrderItemEntity, OnlineOrderDetailsEntity, OnlineOrderRequestQuickActions>
    {
        private readonly IOnlineOrdersManager _onlineOrdersManager;
        private readonly IOnlineOrderDocumentsSyncFacade _onlineOrderDocumentsSyncFacade;
        private readonly IUserContext _userContext;
        private readonly IAssistantDialogProvider _assistantDialogProvider;
        /// <summary>
        /// Cached order details; null until loaded, which keeps ToggleMenuCommand disabled, and
        /// replaced on every update.
        /// </summary>
        private OnlineOrderDetailsEntity _documentEntity;
        private OnlineOrdersContextActionsAwareViewModel<OnlineOrderDetailsEntity> _contextActionsAwareViewModel;
        private OnlineOrderProcessDocumentViewModel<OnlineOrderDetailsEntity> _processDocument;
        /// <summary>
        /// Set by the first successful update and never cleared; CloseAsync uses it to decide
        /// whether to return the details.
        /// </summary>
        private bool _isUpdated;
        private bool _hasComment1C;
        private string _comment1C;

        /// <inheritdoc />
        public OnlineOrderDocumentDetailsViewModel(
            IOnlineOrdersManager onlineOrdersManager,
            IOnlineOrderDocumentsSyncFacade onlineOrderDocumentsSyncFacade,
            IUserContext userContext,
            IAssistantDialogProvider assistantDialogProvider,
            IDialog dialog) : base(dialog)
        {
            _onlineOrdersManager = onlineOrdersManager;
            _onlineOrderDocumentsSyncFacade = onlineOrderDocumentsSyncFacade;
            _userContext = userContext;
            _assistantDialogProvider = assistantDialogProvider;

            CloseCommentCommand = new SafeAsyncCommand(CloseCommentAsync);
            // Enabled only once details exist; InitCollection raises CanExecuteChanged so the menu
            // button enables after the first load.
            ToggleMenuCommand = new SafeCommand(ToggleMenu, () => _documentEntity is not null);

            // Starts empty and is filled only by InitCollection.
            ItemsCollection = new SafeObservableCollection<MvxItemViewModel>();
            // Raised by CopyBarcodeTitleAsync after the clipboard write finishes, so the view can
            // confirm the copy.
            BarcodeCopiedInteraction = new MvxInteraction();
        }

        /// <summary>
        /// Context actions of the document (the quick actions of the online order).
        /// </summary>
        public ContextActionsAwareViewModel<OnlineOrderItemEntity, OnlineOrderDetailsEntity, OnlineOrderRequestQuickActions> ContextActionsAwareViewModel =>
            _contextActionsAwareViewModel ??= new OnlineOrdersContextActionsAwareViewModel<OnlineOrderDetailsEntity>(
                Dialog,
                _assistantDialogProvider,
                _userContext,
                _onlineOrdersManager,
                _onlineOrderDocumentsSyncFacade,
                OnDocumentStateChangedAsync,
                _ => Task.CompletedTask,
                _ => _documentEntity,
                _ => 0,
                EditCommentAsync);

        /// <summary>
        /// Primary and secondary actions of the document.
        /// </summary>
        public OnlineOrderProcessDocumentViewModel<OnlineOrderDetailsEntity> ProcessDocument
        {
            get => _processDocument;
            // Raises a change notification because InitCollection builds a new instance on every
            // load or update.
            private set => SetProperty(ref _processDocument, value);
        }

        /// <summary>
        /// Items collection.
        /// </summary>
        public SafeObservableCollection<MvxItemViewModel> ItemsCollection { get; }

        public ISafeAsyncCommand CloseCommentCommand { get; }

        public ISafeCommand ToggleMenuCommand { get; }

        /// <summary>
        /// Interaction raises when barcode title is copied.
        /// </summary>
        public MvxInteraction BarcodeCopiedInteraction { get; }

        /// <summary>
        /// Prefers the loaded details' name over the list item's name; null when both are missing.
        /// </summary>
        public string Title => (_documentEntity?.Name ?? DocumentItemEntity?.Name)?.GetDocumentFormattedTitle();

        /// <summary>
        /// Falls back from details to the list item to New, so before loading finishes the page
        /// shows the list item's status.
        /// </summary>
        public OnlineOrderDocumentStatus Status => _documentEntity?.Status ?? DocumentItemEntity?.Status ?? OnlineOrderDocumentStatus.New;

        /// <summary>
        /// Whether the 1C comment of a product is shown.
        /// </summary>
        public bool HasComment1C
        {
            get => _hasComment1C;
            private set => SetProperty(ref _hasComment1C, value);
        }

        public string Comment1C
        {
            get => _comment1C;
            private set => SetProperty(ref _comment1C, value);
        }

        /// <inheritdoc />
        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();

            try
            {
                // Details cached earlier are reused without a request; only a null cache fetches
                // by DocumentId.
                _documentEntity ??= await _onlineOrdersManager.GetOnlineOrderDetailsAsync(DocumentId);

                InitCollection(_documentEntity);

                // Title and Status are computed from the cache and have no notifications of their
                // own, so a full refresh is needed.
                await RaiseAllPropertiesChanged();
            }
            catch (UserAccessDeniedException e)
            {
                await e.HandleAndNavigateAsync(NavigationManager, this);
            }
            catch (NotFoundException)
            {
                // Names the order by the list item's name or, when that is missing, by DocumentId;
                // for example id 42 with no item shows "42", uppercased. The page then closes
                // itself.
                await Dialog.ShowAsync(Strings.ErrorTitle,
                    string.Format(Strings.DocumentSearchByScanNotFound,
                        (DocumentItemEntity?.Name ?? DocumentId.ToString()).ToUpper()),
                    "Ок");

                CloseCommand.Execute(null);
            }
        }

        /// <summary>
        /// Returns the details to the caller only after an update; otherwise closes with no result.
        /// </summary>
        protected override Task CloseAsync() => _isUpdated
            ? NavigationManager.CloseAsync(this, _documentEntity)
            : NavigationManager.CloseAsync(this);

        private void InitCollection(OnlineOrderDetailsEntity documentEntity)
        {
            // Gathering is offered only while the order is InProgress; every other status passes
            // false to each product row.
            var isGatheringAvailable = documentEntity.Status == OnlineOrderDocumentStatus.InProgress;

            // Row order is the info row, the goods section header, then one row per good in the
            // order of Items.
            var itemViewModels = new List<MvxItemViewModel>
            {
                new OnlineOrderDocumentInfoItemViewModel(documentEntity, ShowBarcodeAsync, CopyBarcodeTitleAsync, EditCommentAsync, LocalizationFacade),
                new SectionItemViewModel(Strings.GoodsList, LocalizationFacade)
            };

            // Each row's gather callback captures its own good, so the callback gathers the good
            // shown in that row.
            itemViewModels.AddRange(documentEntity.Items.Select(good => new OnlineDocumentDetailsProductItemViewModel(
                LocalizationFacade,
                good,
                documentEntity.Status,
                () => GatherGoodAsync(good),
                ShowComment1CAsync,
                isGatheringAvailable)));

            // Replaces the whole list, so a rebuild after an update drops the previous rows.
            ItemsCollection.ReplaceWith(itemViewModels);
            ToggleMenuCommand.RaiseCanExecuteChanged();

            // Both can-execute flags are computed from the details passed in, so they follow the
            // latest status on every rebuild.
            ProcessDocument = new OnlineOrderProcessDocumentViewModel<OnlineOrderDetailsEntity>(
                documentEntity,
                ContextActionsAwareViewModel.ExecuteChangeDocumentStatusAsync,
                OnlineOrdersContextActionsAwareViewModel<OnlineOrderDetailsEntity>.GetCanExecuteContextAction(documentEntity, documentEntity.PrimaryQuickAction),
                documentEntity.SecondaryAction,
                OnlineOrdersContextActionsAwareViewModel<OnlineOrderDetailsEntity>.GetCanExecuteContextAction(documentEntity, documentEntity.SecondaryAction));
        }

        private async Task UpdateDocumentAsync(OnlineOrderDetailsEntity documentEntity)
        {
            // The cache is set before the rebuild so the gather and menu callbacks read the new
            // details.
            _documentEntity = documentEntity;
            _isUpdated = true;

            InitCollection(documentEntity);

            await RaiseAllPropertiesChanged();
        }

        private async Task OnDocumentStateChangedAsync(DocumentStateEntity<OnlineOrderRequestQuickActions> documentState, OnlineOrderDetailsEntity documentEntity, int index)
        {
            // Uses the details returned with the state change; when those are null, fetches them
            // again by DocumentId. The state and index arguments are not used.
            await UpdateDocumentAsync(documentEntity ?? await _onlineOrdersManager.GetOnlineOrderDetailsAsync(DocumentId));
        }

        private async Task GatherGoodAsync(OnlineOrderGoodEntity goodEntity)
        {
            var gatherViewModel = BaseCompositionRoot.Container.IocConstruct<OnlineOrderGatherBySearchViewModel>();
            // The gather page receives the order id, the good and the full order.
            gatherViewModel.Prepare((_documentEntity.Id, goodEntity, _documentEntity));

            // The manual gathering closes back to this page, which cancels the awaited result (read as false).
            var isGathered = await NavigationManager.NavigateAsync<bool>(gatherViewModel) || gatherViewModel.Result;

            // A true result from either the navigation or the page's Result counts as gathered;
            // otherwise nothing is sent to the server.
            if (isGathered)
            {
                // The quantity update returns the order's new details, which replace the cache and
                // rebuild the page.
                await UpdateDocumentAsync(await _onlineOrdersManager.UpdateOnlineOrderGoodQuantity(_documentEntity.Id, goodEntity));
            }
        }

        /// <summary>
        /// Opens the comment dialog with the current text and a required flag and returns the
        /// edited text; the info row and the context actions both use it.
        /// </summary>
        private Task<string> EditCommentAsync(string comment, bool isRequired) =>
            NavigationManager.NavigateAsync<OnlineOrderCommentDialogViewModel, (string, bool), string>((comment, isRequired));

        private Task ShowBarcodeAsync(string barcode) => NavigationManager
            .NavigateAsync<FullScreenBarcodeViewModel, string>(barcode);

        private async Task CopyBarcodeTitleAsync(string barcodeTitle)
        {
            await Clipboard.SetTextAsync(barcodeTitle);

            BarcodeCopiedInteraction.Raise();
        }

        /// <summary>
        /// The text is set before the flag so the overlay appears with the new comment.
        /// </summary>
        private Task ShowComment1CAsync(string comment)
        {
            Comment1C = comment;
            HasComment1C = true;

            return Task.CompletedTask;
        }

        private Task CloseCommentAsync()
        {
            // Only hides the overlay; Comment1C keeps its text until the next show.
            HasComment1C = false;

            return Task.CompletedTask;
        }

        /// <summary>
        /// Builds the context menu for the current details; the command's can-execute check keeps
        /// this from running before load.
        /// </summary>
        private void ToggleMenu() => ContextActionsAwareViewModel.CreateContextMenu(_documentEntity);
    }
}
