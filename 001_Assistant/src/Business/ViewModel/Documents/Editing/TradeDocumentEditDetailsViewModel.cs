/*
 * Drives the screen for editing an existing trade document (Sale, Order or Invoice) or for
 * creating a new one from it. Prepare supplies the document and mode, and InitializeAsync must run
 * after it. InitializeAsync validates the items, shows any warnings, and fills ItemsCollection
 * with an editable header at index 0 followed by one cart item view model per product. Quantity
 * edits, deletions, header edits and added products all set a shared change flag and recompute a
 * cached total, and SaveCommand's CanSave reads both. Saving sends the product lines to the sale,
 * order or invoice manager and closes the screen with the resulting entity.
 */
using Assistant.Common;
using Assistant.Data.Entities.Assortment.Goods.Product;
using Assistant.Data.Entities.Documents.Sales;
using Assistant.EventArgs;
using Assistant.Exceptions;
using Assistant.Extensions;
using Assistant.Resources;
using Assistant.ViewModel.Abstract;
using Assistant.ViewModel.Cart.Checkout;
using Assistant.ViewModel.Cart.CartItem;
using Assistant.ViewModel.Documents.Validating;
using Assistant.ViewModel.Product.Details;
using Assistant.ViewModel.Product.Search;
using Assistant.ViewModel.Product.Validation;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using RENRILIO.Commands;
using RENRILIO.Dialog;
using RENRILIO.Exceptions;
using RENRILIO.Extensions;
using RENRILIO.Reporting;
using RENRILIO.ViewModel.Abstract;
using Assistant.Data.Entities;
using Assistant.Data.Enums;
using Assistant.Data.Enums.Catalog;
using Assistant.Facades;
using Assistant.Managers;
using RENRILIO.ViewModel;

namespace Assistant.ViewModel.Documents.Editing;

public class TradeDocumentEditDetailsViewModel :
    ChildWithRemovableItemsViewModel<MvxItemViewModel, QuantityDimensCartItemBaseViewModel>,
    IViewModel<EditDocumentEventArgs, BaseTradeDocumentEntity>
{
    /// <summary>
    /// Default first payment part for new orders when the header gives none.
    /// </summary>
    private const int FullPaymentPercent = 100;
    private readonly IProductsFacade _productsFacade;
    private readonly ISalesManager _salesManager;
    private readonly IOrdersManager _ordersManager;
    private readonly IInvoicesManager _invoicesManager;
    private readonly IUserContext _userContext;
    private readonly IDialog _dialog;
    /// <summary>
    /// One command instance is handed to every cart item view model, so any item's quantity change
    /// runs the same total and can-save refresh.
    /// </summary>
    private readonly ISafeAsyncCommand<CartItemQuantityChangedEventArgs> _cartItemQuantityChangedCommand;
    /// <summary>
    /// The document passed in through Prepare; later code dereferences it with '!', so Prepare must
    /// run before initialization, saving or product search.
    /// </summary>
    private BaseTradeDocumentEntity? _documentEntity;
    /// <summary>
    /// Returned to the caller on close. It starts as a clone of the source document and is replaced
    /// only when a create or update call succeeds.
    /// </summary>
    private BaseTradeDocumentEntity _documentEntityToSave;
    /// <summary>
    /// Cached by CalculateTotalPrice and read by CanSave, so the can-save check only sees a total
    /// as fresh as the last calculation.
    /// </summary>
    private decimal? _totalPrice;
    /// <summary>
    /// Set by quantity changes, deletions, price corrections and differing header values; reset
    /// after every save attempt, whether it succeeded or not.
    /// </summary>
    private bool _hasChanges;
    private TradeDocumentEditInfoItemViewModel? _editableHeaderItemViewModel;
    private EditingMode _editingMode;
    /// <summary>
    /// Market of the current user, read during initialization and passed to the header view model.
    /// </summary>
    private long? _marketId;

    /// <summary>
    /// Cancelled in ViewDestroy if the view finishes while the task is still pending.
    /// </summary>
    public TaskCompletionSource<BaseTradeDocumentEntity?> CloseCompletionSource { get; } =
        new();
    public TradeDocumentEditDetailsViewModel(
        ICartSyncFacade cartSyncFacade, 
        IProductsFacade productsFacade,
        ISalesManager salesManager,
        IOrdersManager ordersManager,
        IInvoicesManager invoicesManager,
        IUserContext userContext,
        IDialog dialog) : base(cartSyncFacade)
    {
        _productsFacade = productsFacade;
        _salesManager = salesManager;
        _ordersManager = ordersManager;
        _invoicesManager = invoicesManager;
        _userContext = userContext;
        _dialog = dialog;
        _cartItemQuantityChangedCommand = new SafeAsyncCommand<CartItemQuantityChangedEventArgs>(OnCartItemQuantityChangedAsync);
        SaveCommand = new SafeAsyncCommand(SaveAsync, CanSave);
        StartAddProductsCommand = new SafeAsyncCommand(StartAddProductsAsync);
    }

    public ISafeAsyncCommand SaveCommand { get; }

    public ISafeAsyncCommand StartAddProductsCommand { get; }

    public string? TotalPrice
    {
        get
        {
            // Each read recomputes the total and refreshes SaveCommand, so a bound TotalPrice also
            // keeps CanSave up to date. Example: a price of 12.50 and a quantity of 3 give 37.50,
            // followed by the currency text.
            CalculateTotalPrice();

            return _totalPrice is null
                ? null
                : $"{_totalPrice.Value.ToPriceFormattedString()} {Strings.CurrencyUahText}";
        }
    }

    /// <summary>
    /// Edit mode shows the document's type title; any other mode shows the formatted title built
    /// from the document name.
    /// </summary>
    public string? Title =>
        _editingMode == EditingMode.Edit
            ? _documentEntity?.Name?.GetDocumentTypeTitle()
            : _documentEntity?.Name?.GetDocumentFormattedTitle();

    public string? FullNumber => _documentEntity!.Name;

    public string? CreatedAt => _documentEntity?.DateOfCreation.GetFormattedCreationDate(true);

    public override void ViewDestroy(bool viewFinishing = true)
    {
        // Only a still-pending task is cancelled, so a result already set by CloseAsync is not
        // overwritten.
        if (viewFinishing &&
            CloseCompletionSource is {Task.IsCompleted: false, Task.IsFaulted: false})
        {
            CloseCompletionSource.TrySetCanceled();
        }

        base.ViewDestroy(viewFinishing);
    }

    /// <summary>
    /// Sets only the document and mode and notifies the header bindings; items and totals are built
    /// later in InitializeAsync.
    /// </summary>
    public void Prepare(EditDocumentEventArgs parameter)
    {
        _documentEntity = parameter.Document;
        _editingMode = parameter.Mode;

        RaisePropertyChanged(nameof(FullNumber));
        RaisePropertyChanged(nameof(Title));
        RaisePropertyChanged(nameof(CreatedAt));
    }

    protected override void SaveStateToBundle(IMvxBundle bundle)
    {
        base.SaveStateToBundle(bundle);

        // Only the editing mode is persisted, as its enum name, and ReloadFromBundle parses it
        // back with ToEnum.
        bundle.Data["_editingMode"] = _editingMode.ToString();
    }

    protected override void ReloadFromBundle(IMvxBundle state)
    {
        base.ReloadFromBundle(state);

        _editingMode = state.Data["_editingMode"].ToEnum<EditingMode>();
    }

    protected override async Task CloseAsync()
    {
        // The save prompt is shown on every close request, before the change flag is checked.
        var shouldSave = await PromptToSaveDocumentAsync();

        // If nothing changed or the user declines, the screen closes with a null result.
        if (_hasChanges is false || shouldSave is false)
        {
            await NavigationManager.CloseAsync<BaseTradeDocumentEntity>(this, null);

            return;
        }

        // While a save is running, or the document fails CanSave, the close request is dropped and
        // the screen stays open.
        if (SaveCommand.IsExecuting || CanSave() is false)
        {
            return;
        }

        // SaveAsync closes the screen itself with the saved entity.
        await SaveAsync();
    }

    protected override async void OnDeleteAsync(QuantityDimensCartItemBaseViewModel removableItemViewModel, CancellationToken cancellationToken)
    {
        // The index is taken before removal so an undo can put the item back in the same place.
        // Index 0 belongs to the header, so cart items start at 1.
        var itemToDeleteIndex = ItemsCollection.IndexOf(removableItemViewModel);

        ItemsCollection.RemoveAt(itemToDeleteIndex);
        SaveCommand.RaiseCanExecuteChanged();

        try
        {
            try
            {
                // The removal stays pending for the undo animation duration. A cancelled token
                // means undo, and the exception is handled here so the finally block can decide.
                await Task.Delay(Constants.UndoAnimationDuration, cancellationToken);
            }
            catch (TaskCanceledException ex)
            {
                ex.Handle();
            }
        }
        finally
        {
            // Undo reinserts the item; otherwise the base deletion handling runs.
            if (cancellationToken.IsCancellationRequested)
            {
                ItemsCollection.Insert(itemToDeleteIndex, removableItemViewModel);
            }
            else
            {
                OnItemDeleted();
            }

            // Runs in both branches, so even an undone deletion marks the document changed and
            // recomputes the total.
            await RaiseOnCartItemQuantityChangedAsync();
        }
    }

    protected override async Task InitializeAsync()
    {
        await base.InitializeAsync();

        try
        {
            var data = await _userContext.GetCurrentUserAsync();

            _marketId = data.MarketId;
            
            // The clone is what SaveAsync returns if the manager call fails and the save exception
            // is swallowed.
            _documentEntityToSave = _documentEntity?.Clone();

            // Raised before the items exist, so the first total shown is that of an empty list.
            await RaisePropertyChanged(nameof(TotalPrice));

            // A document with no items gets no header view model. CanSave then stays false because
            // it requires the header's IsDataInCorrectFormat to be true.
            if (_documentEntity!.Items.IsNotEmpty())
            {
                await InitializeItemsCollectionAsync(_documentEntity);
            }
        }
        catch (UserAccessDeniedException ex)
        {
            await ex.HandleAndNavigateAsync(NavigationManager, this);
        }
        catch(NotFoundException)
        {
            // A missing document triggers an error dialog built from its upper-cased name, and
            // then the screen closes.
            await _dialog.ShowAsync(
                Strings.ErrorTitle,
                string.Format(Strings.DocumentSearchByScanNotFound, _documentEntity!.Name.ToUpper()),"Ок");

            CloseCommand.Execute(null);
        }
    }

    private async Task InitializeItemsCollectionAsync(BaseTradeDocumentEntity documentEntity)
    {
        // Validation runs first and may open the warnings screen, or close this one, before any
        // view models are created.
        var validationResult = await GetItemsCollectionValidationResultAsync(documentEntity);
        var itemsViewModels = GetItemViewModels(validationResult, documentEntity.Items.Cast<MutableProductEntity>());
        var itemsViewModelMvxItemList = new List<MvxItemViewModel>();

        // AddRange enumerates the lazy GetItemViewModels iterator here, so the price corrections
        // are written into the entities before the header and the total are built.
        itemsViewModelMvxItemList.AddRange(itemsViewModels);

        _editableHeaderItemViewModel = new TradeDocumentEditInfoItemViewModel(documentEntity, LocalizationFacade, NavigationManager, _dialog, _marketId)
        {
             EditingMode = _editingMode
        };
        
        // The header always sits at index 0, ahead of the product items. For that reason all
        // product-only logic filters ItemsCollection with OfType.
        itemsViewModelMvxItemList.Insert(0, _editableHeaderItemViewModel);

        // The header now exists, so the subscription can attach; SubscribeToPropertyChangedEvents
        // returns early when it is null.
        SubscribeToPropertyChangedEvents();
        
        await ItemsCollection.ReplaceWithAsync(itemsViewModelMvxItemList);
        await RaisePropertyChanged(nameof(TotalPrice));
        
        // A duplicate starts out marked as changed, so it can be saved without any edit as long as
        // CanSave's other conditions hold.
        if(_editingMode == EditingMode.Duplicate)
        {
            MarkHasChanges();
        }
    }

    private IEnumerable<QuantityDimensCartItemBaseViewModel> GetItemViewModels(
        IDictionary<long, IList<ProductValidationResultEntity>> validationResult,
        IEnumerable<MutableProductEntity> mutableProductEntities)
    {
        foreach (var mutableProductEntity in mutableProductEntities)
        {
            // Only products that have results with exactly the PriceChanged value get their price
            // corrected; every other validation result leaves the entity as it is.
            if (validationResult.Keys.Contains(mutableProductEntity.Id))
            {
                var validationResultEntities = validationResult[mutableProductEntity.Id];

                if (validationResultEntities.Any(e => e.ValidationType is ValidationType.PriceChanged))
                {
                    ProcessValidationResultsForProduct(mutableProductEntity, validationResultEntities);
                }
            }

            // The item view model type follows the unit's GoodFlag: Tile gets three dimensions,
            // Laminate two, and everything else one. For single-dimension items the final flag is
            // false only for Weight goods.
            yield return mutableProductEntity.UnitEntity.GoodFlag switch
            {
                GoodFlag.Tile => new ThreeQuantityDimensCartItemViewModel(
                    LocalizationFacade,
                    mutableProductEntity,
                    _cartItemQuantityChangedCommand,
                    true),
                GoodFlag.Laminate => new TwoQuantityDimensCartItemViewModel(
                    LocalizationFacade,
                    mutableProductEntity,
                    _cartItemQuantityChangedCommand,
                    true),
                _ => new OneQuantityDimensCartItemViewModel(
                    LocalizationFacade,
                    mutableProductEntity,
                    _cartItemQuantityChangedCommand,
                    mutableProductEntity.UnitEntity.GoodFlag != GoodFlag.Weight)
            };
        }
    }

    private async Task<IDictionary<long, IList<ProductValidationResultEntity>>> GetItemsCollectionValidationResultAsync(
        BaseTradeDocumentEntity documentEntity)
    {
        var hasNotForRequestItems = false;
        var hasDifferentVatGroups = false;
        // The flags computed here are only consulted when building the warning text, and only when
        // validation returns results.
        var isInvoiceDocument = _documentEntity!.Type == DocumentType.Invoice;
        var isKzkDocument = _documentEntity!.Type == DocumentType.Order;
        // The checks requested depend on the type. Invoice asks for OutOfStock, PriceChanged and
        // IsEkd; Order for PriceChanged and IsEkd; Sale for all four. Any other type asks for
        // None.
        var validationType = _documentEntity!.Type switch
        {
            DocumentType.Invoice => ValidationType.OutOfStock | ValidationType.PriceChanged | ValidationType.IsEkd,
            DocumentType.Order => ValidationType.PriceChanged | ValidationType.IsEkd,
            DocumentType.Sale => ValidationType.OutOfStock| ValidationType.QuantityChanged | ValidationType.PriceChanged | ValidationType.IsEkd,
            _ => ValidationType.None
        };
        var validationResult = await _productsFacade.ValidateProductsAsync(documentEntity.Items, validationType);

        if (isKzkDocument)
        {
            // Computed only for Order documents; it is true when at least one item has
            // IsForRequest false.
            hasNotForRequestItems = documentEntity.Items.Any(p => !p.IsForRequest);
        }

        if (isInvoiceDocument)
        {
            // Example: items with NdsTypeId values 1, 1 and 2 give two distinct values, so
            // hasDifferentVatGroups becomes true. The check is made only for invoices.
            var vatGroupsDistinctCount = documentEntity.Items
                .Select(entity => entity.NdsTypeId)
                .Distinct()
                .ToList()
                .Count;
            hasDifferentVatGroups = vatGroupsDistinctCount > 1;
        }

        if (validationResult.IsNotEmpty())
        {
            var formattedDocumentName = documentEntity.Name?.GetDocumentFormattedTitle(true);
            // This throws for a type other than Order, Invoice or Sale, but it is only reached
            // when validation returned results.
            var source = _documentEntity!.Type switch
            {
                DocumentType.Order => ValidationSource.DocumentTypeOrder,
                DocumentType.Invoice => ValidationSource.DocumentTypeInvoice,
                DocumentType.Sale => ValidationSource.DocumentTypeSale,
                _ => throw new ArgumentOutOfRangeException()
            };
            var content = validationResult.GetWarningMessageText(hasDifferentVatGroups, hasNotForRequestItems, source);
            var validationDetailsEventArgs = new ValidationDetailsEventArgs(
                formattedDocumentName, 
                content,
                validationResult,
                documentEntity.Items);
            // The details screen gets the formatted name, the warning text, the raw results and
            // the items. A false result closes this editor, but the results are still returned to
            // the caller.
            var wasValidationDetailsOpened = await NavigationManager.NavigateAsync<TradeDocumentValidationDetailsViewModel, ValidationDetailsEventArgs, bool>(validationDetailsEventArgs);

            if (wasValidationDetailsOpened is false)
            {
                 await NavigationManager.CloseAsync(this);
            }
        }

        return validationResult;
    }

    private void ProcessValidationResultsForProduct(IMutableProductEntity mutableProductEntity,
        IEnumerable<ProductValidationResultEntity> validationResultEntities)
    {
        foreach (var validationResultEntity in validationResultEntities)
        {
            // The cases match exact enum values, so a result combining PriceChanged with another
            // flag matches none of them. Stock and quantity results are accepted without changing
            // the entity.
            switch (validationResultEntity.ValidationType)
            {
                case ValidationType.PriceChanged:
                    // A corrected price counts as a change, so the document can be saved even when
                    // the user edits nothing else.
                    mutableProductEntity.SetPrice(validationResultEntity.NewValue);
                    _hasChanges = true;
                    break;
                case ValidationType.QuantityChanged:
                case ValidationType.OutOfStock | ValidationType.QuantityChanged:
                case ValidationType.OutOfStock:
                    break;
            }
        }
    }

    private Task OnCartItemQuantityChangedAsync(CartItemQuantityChangedEventArgs eventArgs)
    {
        // The event arguments are not used; every quantity change triggers the same full refresh.
        return RaiseOnCartItemQuantityChangedAsync();
    }

    private async Task RaiseOnCartItemQuantityChangedAsync()
    {
        // Setting the flag before raising TotalPrice means the can-save refresh triggered by the
        // total already sees the change.
        _hasChanges = true;

        await RaisePropertyChanged(nameof(TotalPrice));
        SaveCommand.RaiseCanExecuteChanged();
    }

    private decimal? CalculateTotalPrice()
    {
        // Each line contributes its price times its rounded quantity, and the sum is rounded to
        // two decimals. Lines whose product is null are skipped, and an empty list sums to 0,
        // which CanSave treats as unsavable.
        var totalPrice = ItemsCollection
            .OfType<QuantityDimensCartItemBaseViewModel>()
            .Sum(x => x.Price * x.Quantity?.Round())?
            .Round(2);

        _totalPrice = totalPrice;

        SaveCommand.RaiseCanExecuteChanged();

        return totalPrice;
    }

    private async Task<bool> PromptToSaveDocumentAsync()
    {
        return await _dialog.ShowYesNoAsync(
            Strings.DoYouWantToSaveTitle,
            Strings.DoYouWantToSaveDescriptionText,
            Strings.YesTitle,
            Strings.NoTitle);
    }

    private async Task SaveAsync()
    {
        // The busy state is always reset, even if saving throws. Ordinary save failures are caught
        // inside SaveDocumentAsync, so the close below still runs after them.
        ViewModelState = ViewModelState.InProcess;

        try
        {
            await SaveDocumentAsync();
        }
        finally
        {
            ViewModelState = ViewModelState.Normal;
        }
        
        // After a failed manager call, _documentEntityToSave still holds its earlier value, which
        // is the clone made at initialization unless an earlier save succeeded.
        await NavigationManager.CloseAsync(this, _documentEntityToSave);
    }

    private bool CanSave()
    {
        // 'is > 0' is false for both null and zero, so an empty or zero-priced document cannot be
        // saved.
        var productIsDocumentAmountGreaterThanZero = _totalPrice is > 0;
        var anyProductExist = ItemsCollection.OfType<QuantityDimensCartItemBaseViewModel>().IsNotEmpty();

        var result = productIsDocumentAmountGreaterThanZero &&
                     anyProductExist &&
                     _hasChanges &&
                     _editableHeaderItemViewModel?.IsDataInCorrectFormat == true;

        // Orders also need a store selected in the header.
        if (_documentEntity!.Type == DocumentType.Order)
        {
            if (_editableHeaderItemViewModel?.SelectedMarketStoreId is null)
            {
                result = false;
            }
        }

        return result;
    }

    private async Task SaveDocumentAsync()
    {
        // Only the product id, barcode and quantity of each line are sent; prices are not part of
        // the saved lines.
        var products = ItemsCollection
            .OfType<QuantityDimensCartItemBaseViewModel>()
            .Select(itemVm => new SaleItemBaseEntity(
                itemVm.Entity.ProductId,
                itemVm.Entity.BarCode,
                itemVm.Entity.Quantity))
            .ToList();

        try
        {
            var clientName = _editableHeaderItemViewModel?.ClientName?.Trim();
            var clientPhone = _editableHeaderItemViewModel?
                .ClientPhone?
                .ToTrimmedPhoneNumber();

            // Only Edit updates the existing document. Every other mode, including Duplicate,
            // creates a new one.
            switch(_editingMode)
            {
                case EditingMode.Edit:
                    _documentEntityToSave = await UpdateDocumentAsync(clientName, clientPhone, products);
                    break;
                default:
                    _documentEntityToSave = await CreateDocumentAsync(clientName, clientPhone, products);
                    break;
            }
        }
        catch (DocumentFailedToPostException ex)
        {
            await NavigationManager.NavigateAsync<DocumentFailedToPostViewModel, (string documentName, DocumentFailedOperation operation)>(
                (ex.DocumentEntity.Name ?? string.Empty, DocumentFailedOperation.Post));

            ex.Handle();
        }
        catch (DocumentFailedToUpdateException ex)
        {
            await NavigationManager.NavigateAsync<DocumentFailedToPostViewModel, (string documentName, DocumentFailedOperation operation)>(
                (_documentEntity?.Name ?? string.Empty, DocumentFailedOperation.Edit));

            ex.Handle();
        }
        catch (UserAccessDeniedException ex)
        {
            await ex.HandleAndNavigateAsync(NavigationManager, this);
        }
        catch (Exception ex)
        {
            await NavigationManager.NavigateAsync<DocumentFailedToPostViewModel, (string documentName, DocumentFailedOperation operation)>(
                (_documentEntity?.Name ?? string.Empty , DocumentFailedOperation.Edit));

            ex.Handle();
        }
        finally
        {
            // Clearing the flag even after a failure means a later close request no longer offers
            // to save, unless something changes again.
            _hasChanges = false;
        }
    }

    private async Task<BaseTradeDocumentEntity> UpdateDocumentAsync(
        string? clientName,
        string? clientPhone,
        List<SaleItemBaseEntity> products)
    {
         // The inputs differ by type. Orders get only the id and products, Invoices also need the
         // header's AgentId to have a value, and Sales also carry client name and phone.
         return  _documentEntity!.Type switch
        {
            DocumentType.Order => await _ordersManager.UpdateOrderAsync(_documentEntity.Id, products),
            DocumentType.Invoice => await _invoicesManager.UpdateInvoiceAsync(_documentEntity.Id, _editableHeaderItemViewModel!.AgentId!.Value, products),
            DocumentType.Sale => await _salesManager.UpdateDocumentAsync(_documentEntity.Id, clientName, clientPhone, products),
            _ => throw new ArgumentOutOfRangeException()
        };
    }
    
    private async Task<BaseTradeDocumentEntity> CreateDocumentAsync(
        string? clientName,
        string? clientPhone,
        List<SaleItemBaseEntity> products)
    {
         return  _documentEntity!.Type switch
         {
             DocumentType.Sale => await _salesManager.CreateSaleDocumentAsync(clientName, clientPhone, products),
             DocumentType.Order => await CreateOrderAsync(),
             DocumentType.Invoice => await _invoicesManager.CreateInvoiceAsync(
                 _editableHeaderItemViewModel!.AgentId!.Value,
                 products),
             _ => throw new ArgumentOutOfRangeException(
                 nameof(_documentEntity.Type),
                 _documentEntity.Type,
                 "This document type is not supported")
         };

         // An order falls back to the current UTC time for the shipment date, 100 for the first
         // payment part, and the source order's StoreId when the header has no store selected.
         async Task<OrderEntity> CreateOrderAsync()
         {
             var docEntity = _documentEntity as OrderEntity;
             
             var shipmentDate = _editableHeaderItemViewModel?.ShipmentDate?.ToUniversalTime() ?? DateTimeOffset.UtcNow;
             var firstPaymentPart = _editableHeaderItemViewModel?.FirstPaymentPart ?? FullPaymentPercent;
             var order = await _ordersManager.CreateOrderAsync(
                 clientName,
                 clientPhone,
                 shipmentDate,
                 firstPaymentPart,
                 _editableHeaderItemViewModel?.SelectedMarketStoreId ?? docEntity?.StoreId,
                 products);
             
             return order;
         }
    }
    private void SubscribeToPropertyChangedEvents()
    {
        if (_editableHeaderItemViewModel is null)
        {
            return;
        }

        // The subscription is tied to Disposables, so it is removed together with this view
        // model's other subscriptions.
        _editableHeaderItemViewModel
            .SubscribeToEvent<TradeDocumentEditInfoItemViewModel, PropertyChangedEventArgs, PropertyChangedEventHandler>(
                OnPropertyChanged,
                (service, handler) => service.PropertyChanged += handler,
                (service, handler) => service.PropertyChanged -= handler)
            .DisposeWith(Disposables);
    }

    private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        switch (e.PropertyName)
        {
            // Changes are marked only when the trimmed header value differs from the document's
            // value. For example, a name of " abc " against a stored "abc" counts as unchanged.
            // Reverting a value does not clear an earlier mark.
            case nameof(TradeDocumentEditInfoItemViewModel.ClientName) or nameof(TradeDocumentEditInfoItemViewModel.ClientPhone) 
                when _documentEntity is IClientInfoEntity c &&
                     (_editableHeaderItemViewModel?.ClientName?.Trim() != c.ClientName ||
                      _editableHeaderItemViewModel?.ClientPhone?.Trim() != c.ClientPhone):
                MarkHasChanges();

                break;
            // Only the calendar date is compared, so changing just the time of the shipment date
            // is not a change.
            case nameof(TradeDocumentEditInfoItemViewModel.ShipmentDate)
                when _documentEntity is OrderEntity o &&
                     _editableHeaderItemViewModel?.ShipmentDate?.Date != o.ShipmentDate?.Date:
                MarkHasChanges();

                break;
            case nameof(TradeDocumentEditInfoItemViewModel.AgentId)
                when _documentEntity is InvoiceEntity i && _editableHeaderItemViewModel?.AgentId != i.AgentId:
                MarkHasChanges();
                
                break;
            // This reacts to the store name notification but compares the selected store id with
            // the order's StoreId.
            case nameof(TradeDocumentEditInfoItemViewModel.SelectedMarketStoreName)
                when _documentEntity is OrderEntity order && _editableHeaderItemViewModel?.SelectedMarketStoreId != order.StoreId:
                MarkHasChanges();
                
                break;
        }
    }

    private void MarkHasChanges()
    {
        _hasChanges = true;

        SaveCommand.RaiseCanExecuteChanged();
    }

    private async Task StartAddProductsAsync()
    {
        // The search screen is opened for the current document type and returns the chosen
        // products, or null.
        var foundProducts = await NavigationManager.NavigateAsync<SearchProductsByScanViewModel, 
            DocumentType, 
            IList<MutableProductEntity>>(_documentEntity!.Type!);

        if (foundProducts is null || foundProducts.IsEmpty())
        {
            return;
        }

        foreach (var mutableProductEntity in foundProducts)
        {
            AddAndUpdateExistingProductsToDocument(mutableProductEntity);
        }
        
        // One refresh after all products are merged marks the document changed and updates the
        // total and SaveCommand.
        await RaiseOnCartItemQuantityChangedAsync();
    }

    private void AddAndUpdateExistingProductsToDocument(
           MutableProductEntity mutableProductEntity, int count = 1)
       {
            // A match needs the same ProductId. For an incoming Weight product the barcode must
            // also match; otherwise the existing line must not be Weight.
            var viewModel = ItemsCollection
                .OfType<QuantityDimensCartItemBaseViewModel>()
                .Select(item => item)
                .FirstOrDefault(item => item.Entity.ProductId == mutableProductEntity.ProductId &&
                                      (mutableProductEntity.UnitEntity.GoodFlag == GoodFlag.Weight
                                          ? item.Entity.BarCode == mutableProductEntity.BarCode
                                          : item.Entity.UnitEntity.GoodFlag != GoodFlag.Weight));

            // The quantity for one unit comes from the unit entity, so it may not be 1.
            var quantityToAdd = mutableProductEntity.UnitEntity.GetQuantity(count);
            var viewModels = new List<QuantityDimensCartItemBaseViewModel>();
            
            if (viewModel is null)
            {
                // A new line gets its own entity copy holding the added quantity, so later edits
                // do not touch the search result.
                var mutableProduct = new MutableProductEntity(
                                      mutableProductEntity,
                                      mutableProductEntity.NdsTypeId,
                                      mutableProductEntity.NdsValue,
                                      mutableProductEntity.IsForRequest,
                                      quantityToAdd);
                
                QuantityDimensCartItemBaseViewModel newViewModel = mutableProductEntity.UnitEntity.GoodFlag switch
                {
                    GoodFlag.Tile => new ThreeQuantityDimensCartItemViewModel(
                        LocalizationFacade,
                        mutableProduct,
                        _cartItemQuantityChangedCommand,
                        true),
                    GoodFlag.Laminate => new TwoQuantityDimensCartItemViewModel(
                        LocalizationFacade,
                        mutableProduct,
                        _cartItemQuantityChangedCommand,
                        true),
                    _ => new OneQuantityDimensCartItemViewModel(
                        LocalizationFacade,
                        mutableProduct,
                        _cartItemQuantityChangedCommand,
                        mutableProductEntity.UnitEntity.GoodFlag != GoodFlag.Weight)
                };

                viewModels.Add(newViewModel);
            }
            else if(viewModel.Entity.UnitEntity.GoodFlag != GoodFlag.Weight)
            {
                // Example: if GetQuantity gives 1 and the line holds 2, then 3 goes through
                // ValidateQuantity before it is assigned. A matching Weight line is left unchanged
                // and no new line is added.
                quantityToAdd += viewModel.Entity.Quantity;
                viewModel.Quantity = viewModel.Entity.ValidateQuantity(quantityToAdd);
            }
   
            if (viewModels.IsNotEmpty())
            {
                ItemsCollection.AddRange(viewModels);
            }
       }

    private async Task OnProductSelectedAsync(IProductEntity entity)
    {
        try
        {
            // Throwing here routes such products to their own catch and its specific warning
            // dialog.
            if (entity.IsAut)
            {
                throw new ProductIsAutException(entity.ProductId);
            }

            // Product details are found by vendor code. Without one, the missing code is logged
            // and a generic error dialog is shown.
            if (!string.IsNullOrEmpty(entity.VendorCode))
            {
                await NavigationManager.NavigateAsync<ProductDetailsRootViewModel, string?>(entity.VendorCode);
            }
            else
            {
                RenrilioLogger.Error(
                    GetType(),
                    message: $"Product entity is null or product with id='{entity.ProductId}' has no vendor code");

                // Each error dialog in this method comes after a 100 ms delay.
                await Task.Delay(100);
                await _dialog.ShowAsync(
                    Strings.ErrorTitle,
                    Strings.UnknownExceptionErrorText, "Ок");
            }
        }
        catch (ProductIsAutException ex)
        {
            ex.Handle();

            await Task.Delay(100);
            await _dialog.ShowAsync(
                Strings.ErrorTitle,
                Strings.ProductIsAutWarningText,
                Strings.GotItTitle);

        }
        catch (Exception ex)
        {
            ex.Handle();

            await Task.Delay(100);
            await _dialog.ShowAsync(
                Strings.ErrorTitle,
                Strings.UnknownExceptionErrorText,
                "Ок");
        }
    }

    protected override async Task SelectItemAsync(MvxItemViewModel itemViewModel)
    {
        // Only product items open details; taps on the header item are ignored.
        if (itemViewModel is QuantityDimensCartItemBaseViewModel cartItem)
        {
            await OnProductSelectedAsync(cartItem.Entity);
        }
    }
}
