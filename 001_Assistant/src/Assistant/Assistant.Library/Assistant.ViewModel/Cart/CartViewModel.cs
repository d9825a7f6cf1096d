/*
 * Shows the cart as a list of item view models built from the repository's collection of mutable
 * cart products. A new view model is picked for each product by its GoodFlag. Any change to that
 * collection rebuilds the whole list and renews one weak subscription per product, and those
 * subscriptions re-raise TotalPrice. The TotalPrice getter recomputes the sum and refreshes the
 * checkout command's enabled state. Checkout validates the products through the products facade,
 * may show a validation details screen and applies changed prices. It then opens the checkout
 * screen with the allowed document types and, on success, switches to the Documents tab.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using Assistant.Collections;
using Assistant.Data.Application.CartCheckout;
using Assistant.Data.Application.Tabs;
using Assistant.Data.Entities;
using Assistant.Data.Entities.Assortment.Goods.Product;
using Assistant.Data.Enums;
using Assistant.Data.Enums.Catalog;
using Assistant.EventArgs;
using Assistant.Exceptions;
using Assistant.Extensions;
using Assistant.Factories.ApplicationElements;
using Assistant.Facades;
using Assistant.Messages;
using Assistant.Repositories;
using Assistant.Resources;
using Assistant.ViewModel.Abstract;
using Assistant.ViewModel.Cart.CartItem;
using Assistant.ViewModel.Cart.Checkout;
using Assistant.ViewModel.Crm.ClientForm.Search;
using Assistant.ViewModel.Documents.Validating;
using Assistant.ViewModel.Product.Details;
using Assistant.ViewModel.Product.Validation;
using RENRILIO.Commands;
using RENRILIO.Dialog;
using RENRILIO.Extensions;
using RENRILIO.Platform;
using RENRILIO.Reporting;
using Microsoft.Maui.Devices;
using MvvmCross.ViewModels;
using MvvmCross.WeakSubscription;

namespace Assistant.ViewModel.Cart;

/// <summary>
/// Both generic arguments are the same item view model type, and the base constructor receives the
/// cart sync facade.
/// </summary>
public class CartViewModel : ChildWithRemovableItemsViewModel<QuantityDimensCartItemBaseViewModel, QuantityDimensCartItemBaseViewModel>
{
    private readonly IProductsRepository _productsRepository;
    private readonly ICartSyncFacade _cartSyncFacade;
    private readonly IProductsFacade _productsFacade;
    private readonly IDeviceInfo _deviceInfo;
    private readonly IDialog _dialog;
    /// <summary>
    /// One shared command instance is handed to every item view model created in
    /// LoadMutableProductsFromRepository, so all quantity edits reach
    /// OnCartItemQuantityChangedAsync.
    /// </summary>
    private readonly ISafeAsyncCommand<CartItemQuantityChangedEventArgs> _cartItemQuantityChangedCommand;
    private readonly CartCheckOutInfo _cartCheckOutInfo;
    /// <summary>
    /// Holds one weak subscription per cart product. SubscribeToProductsChanges replaces the whole
    /// list on each rebuild, and ViewDestroy disposes it when the view is finishing.
    /// </summary>
    private IList<MvxWeakEventSubscription<MutableProductEntity>> _productPropertiesChangedSubscriptions;
    /// <summary>
    /// Cached result of the last CalculateTotalPrice call and null until the first one. LINQ's
    /// nullable Sum skips null products and returns zero for an empty cart, so after the first read
    /// it always holds a value.
    /// </summary>
    private decimal? _totalPrice;

    public CartViewModel(
        IProductsRepository productsRepository, ICartSyncFacade cartSyncFacade,
        IProductsFacade productsFacade, IDeviceInfo deviceInfo, IApplicationElementsFactory applicationElementsFactory, IDialog dialog)
        : base(cartSyncFacade)
    {
        _productsRepository = productsRepository;
        _cartSyncFacade = cartSyncFacade;
        _productsFacade = productsFacade;
        _deviceInfo = deviceInfo;
        _dialog = dialog;
        // Subscribed in the constructor, so collection changes are handled even before
        // InitializeAsync runs. The subscription is tied to Disposables for release with the view
        // model.
        _productsRepository.MutableProductsInCart
                           .SubscribeToEvent<SafeObservableCollection<MutableProductEntity>, NotifyCollectionChangedEventArgs, NotifyCollectionChangedEventHandler>(
                               OnMutableProductsInCartCollectionChanged,
                               (service, handler) => service.CollectionChanged += handler,
                               (service, handler) => service.CollectionChanged -= handler)
                           .DisposeWith(Disposables);
        _productPropertiesChangedSubscriptions = new List<MvxWeakEventSubscription<MutableProductEntity>>();
        _cartCheckOutInfo = applicationElementsFactory.GetCartCheckOutInfo();
        _cartItemQuantityChangedCommand =
            new SafeAsyncCommand<CartItemQuantityChangedEventArgs>(OnCartItemQuantityChangedAsync);
        // CanCheckout reads only the cached _totalPrice, so the button state is current only after
        // TotalPrice has been read, and that read raises CanExecuteChanged.
        CheckoutCommand = new SafeAsyncCommand(CheckoutAsync, CanCheckout);
        StartScanCommand = new SafeCommand(GoToScanTab);
        // Uses the same condition as IsBuyerProfileAvailable. LoadMutableProductsFromRepository
        // raises CanExecuteChanged after each rebuild so the button follows the cart contents.
        NavigateToSearchClientFormCommand = new SafeAsyncCommand(NavigateToSearchClientFormAsync, () => IsBuyerProfileAvailable);
    }

    public ISafeAsyncCommand CheckoutCommand { get; }

    public ISafeAsyncCommand NavigateToSearchClientFormCommand { get; }

    public ISafeCommand StartScanCommand { get; }

    public bool IsBuyerProfileAvailable => _cartCheckOutInfo.IsBuyerProfileAvailable && ItemsCollection.IsNotEmpty;

    /// <summary>
    /// Returns the count as text, for example "3" for three items, or null for an empty cart.
    /// </summary>
    public string ItemsCount => ItemsCollection.IsNotEmpty() ? ItemsCollection.Count().ToString() : null;

    public string TotalPrice
    {
        get
        {
            // The getter has side effects: each read recalculates the sum, overwrites _totalPrice
            // and refreshes CheckoutCommand. Raising PropertyChanged for TotalPrice is therefore
            // how the total and the checkout state get updated.
            CalculateTotalPrice();
            return _totalPrice.HasValue ? $"{_totalPrice.Value.ToPriceFormattedString()} {Strings.CurrencyUahText}" : null;
        }
    }

    public override string RemoveAllConfirmationTitle => Strings.DeleteAllVendorCodesFromCartText;

    protected override async Task InitializeAsync()
    {
        await base.InitializeAsync();
        // ConfigureAwait(false) lets the continuation run off the calling context. Nothing follows
        // it in this method.
        await _cartSyncFacade.LoadMutableProductsFromCartAsync()
                             .ConfigureAwait(false);
    }

    public override void ViewDestroy(bool viewFinishing = true)
    {
        base.ViewDestroy(viewFinishing);
        // Only a finishing destroy releases product subscriptions and clears the sync facade and
        // the items. A non-finishing destroy keeps the cart state.
        if (viewFinishing)
        {
            _productPropertiesChangedSubscriptions.ForEach(s => s.Dispose());
            _productPropertiesChangedSubscriptions.Clear();
            _cartSyncFacade.Clear();
            ItemsCollection.Clear();
        }
    }

    protected override async Task SelectItemAsync(QuantityDimensCartItemBaseViewModel cartItemViewModel)
    {
        await base.SelectItemAsync(cartItemViewModel);

        // The vendor code is the navigation parameter for product details, so a product without
        // one cannot be opened.
        if (!string.IsNullOrEmpty(cartItemViewModel.Entity.VendorCode))
        {
            await NavigationManager.NavigateAsync<ProductDetailsRootViewModel, string>(cartItemViewModel.Entity.VendorCode);
        }
        else
        {
            // Logs the product id and shows a generic error dialog after a 100 ms wait instead of
            // navigating.
            RenrilioLogger.Error(GetType(),
                $"Product entity is null or with Product with id='{cartItemViewModel.Entity.ProductId}' has no vendor code");
            await Task.Delay(100);
            await _dialog.ShowAsync(Strings.ErrorTitle, Strings.UnknownExceptionErrorText, "Ок");
        }
    }

    /// <summary>
    /// The event args are not inspected: every add, remove or reset triggers a full rebuild and
    /// resubscription.
    /// </summary>
    private void OnMutableProductsInCartCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        LoadMutableProductsFromRepository();
        SubscribeToProductsChanges();
    }

    private void LoadMutableProductsFromRepository()
    {
        // Tile products get the three-dimension item and Laminate the two-dimension one. Every
        // other flag gets the one-dimension item, whose last constructor argument is false only
        // for GoodFlag.Weight.
        var test = _productsRepository.MutableProductsInCart
                                            .Select(productEntity =>
                                            {
                                                QuantityDimensCartItemBaseViewModel itemViewModel;
                                                switch (productEntity.UnitEntity.GoodFlag)
                                                {
                                                    case GoodFlag.Tile:
                                                        itemViewModel = new ThreeQuantityDimensCartItemViewModel(
                                                            LocalizationFacade, productEntity, _cartItemQuantityChangedCommand,
                                                            true);
                                                        break;
                                                    case GoodFlag.Laminate:
                                                        itemViewModel = new TwoQuantityDimensCartItemViewModel(
                                                            LocalizationFacade, productEntity, _cartItemQuantityChangedCommand,
                                                            true);
                                                        break;
                                                    default:
                                                        itemViewModel = new OneQuantityDimensCartItemViewModel(
                                                            LocalizationFacade, productEntity, _cartItemQuantityChangedCommand,
                                                            productEntity.UnitEntity.GoodFlag != GoodFlag.Weight);
                                                        break;
                                                }
                                             
                                                return itemViewModel;
                                            })
                                            .ToList();

        // Replaces the whole collection, so new item view models are created for every product on
        // each change, including products that were already shown.
        ItemsCollection.ReplaceWith(test);
        
        // The items changed, so the dependent properties and the buyer-profile command state are
        // raised again. Raising TotalPrice also causes it to be recomputed on the next read.
        RaisePropertyChanged(nameof(IsBuyerProfileAvailable));
        RaisePropertyChanged(nameof(TotalPrice));
        RaisePropertyChanged(nameof(ItemsCount));

        NavigateToSearchClientFormCommand.RaiseCanExecuteChanged();
    }

    private void SubscribeToProductsChanges()
    {
        // Old subscriptions are disposed before new ones are made, so a product that stays in the
        // cart ends up with a single handler.
        _productPropertiesChangedSubscriptions.ForEach(s => s.Dispose());
        _productPropertiesChangedSubscriptions.Clear();
        // The event is looked up by name through MvvmCross weak subscriptions, which do not keep
        // this view model alive through the products.
        _productPropertiesChangedSubscriptions = _productsRepository.MutableProductsInCart
                                                                    .Select(mutableProduct =>
                                                                         mutableProduct.WeakSubscribe(
                                                                             $"{nameof(IMutableProductEntity.ProductPropertiesChanged)}",
                                                                             OnProductPropertiesChanged))
                                                                    .ToList();
    }

    private decimal? CalculateTotalPrice()
    {
        // Multiplies each item's Price by its rounded Quantity and skips an item when either is
        // null. For example, 12.50 × 2 plus 3.333 × 1 gives 28.333 before Round(2) is applied.
        decimal? sumTotal = ItemsCollection.Sum(x => x.Price
                                                * x.Quantity?.Round());

        _totalPrice = sumTotal?.Round(2);
        // Checkout enablement depends on _totalPrice, so it is refreshed every time the total is
        // recomputed.
        CheckoutCommand.RaiseCanExecuteChanged();

        return _totalPrice;
    }

    private async Task CheckoutAsync()
    {
        // The list order fixes the numeric keys later made by GenerateAvailableDocumentTypes: Sale
        // 0, Order 1, Invoice 2.
        var documentTypesToUse = new List<DocumentType>
                                 {
                                     DocumentType.Sale,
                                     DocumentType.Order,
                                     DocumentType.Invoice
                                 };

        // The four checks are combined as flags into one validation request.
        var validationTypes = ValidationType.OutOfStock
                            | ValidationType.QuantityChanged
                            | ValidationType.PriceChanged
                            | ValidationType.IsEkd;

        bool hasDifferentVatGroups = false;
        bool hasNotForRequestItems = false;
        IDictionary<long, IList<ProductValidationResultEntity>> validationResult;
        try
        {
            // Results are keyed by product Id, which NavigateToCheckOutAsync uses for lookup. The
            // VAT and not-for-request checks run inside the same try, so an access-denied error
            // stops checkout before any of the flags are used.
            validationResult = await _productsFacade.ValidateProductsAsync(_productsRepository.MutableProductsInCart, validationTypes);
            hasDifferentVatGroups = ValidateVatGroupItems();
            hasNotForRequestItems = ValidateNotForRequestItems();
        }
        catch (UserAccessDeniedException exception)
        {
            await exception.HandleAndNavigateAsync(NavigationManager);
            return;
        }

        // An empty message means there is nothing to warn about, and checkout goes straight on.
        var messageText = validationResult.GetWarningMessageText(hasDifferentVatGroups, hasNotForRequestItems, ValidationSource.Cart);

        // With mixed VAT groups, Invoice is removed, which leaves Sale and Order.
        if (hasDifferentVatGroups)
        {
            documentTypesToUse.Remove(DocumentType.Invoice);
        }

        if (messageText.IsNotEmpty())
        {
            ValidationDetailsEventArgs eventArgs = new(Strings.CartText, messageText.TrimEnd(), validationResult,
                _productsRepository.MutableProductsInCart);
            // The details screen returns a bool. False cancels checkout and refreshes the command
            // state.
            if (!await NavigationManager.NavigateAsync<TradeDocumentValidationDetailsViewModel,
                    ValidationDetailsEventArgs, bool>(eventArgs))
            {
                CheckoutCommand.RaiseCanExecuteChanged();
                return;
            }
        }

        await NavigateToCheckOutAsync(validationResult, documentTypesToUse);
    }

    private async Task NavigateToCheckOutAsync(IDictionary<long, IList<ProductValidationResultEntity>> validationResult,
        IList<DocumentType> documentTypesToUse)
    {
        // Only products that have a PriceChanged result among their entries get their results
        // applied, before the total is read for the checkout screen.
        _productsRepository.MutableProductsInCart
                           .ForEach((mutableProductEntity) =>
                           {
                               if (validationResult.Keys.Contains(mutableProductEntity.Id))
                               {
                                   IList<ProductValidationResultEntity> validationResultEntities =
                                       validationResult[mutableProductEntity.Id];
                                   if (validationResultEntities.Any(e => e.ValidationType == ValidationType.PriceChanged))
                                   {
                                       ProcessValidationResultsForProduct(mutableProductEntity, validationResultEntities);
                                   }
                               }
                           });

        // Turns the remaining types into index-keyed entries, for example Sale and Order become
        // {0: Sale, 1: Order}.
        var availableDocumentTypes = GenerateAvailableDocumentTypes(documentTypesToUse);
        if (availableDocumentTypes.Count > 0)
        {
            // Reading TotalPrice here recomputes it, so the checkout screen receives the total
            // after the price updates above.
            CartCheckoutEventArgs eventArgs = new(TotalPrice, availableDocumentTypes,
                _productsRepository.MutableProductsInCart);

            // Waits 750 ms before opening the checkout screen.
            await Task.Delay(750);
            bool navigationResult = await NavigationManager.NavigateAsync<CartCheckoutViewModel, CartCheckoutEventArgs, bool>(eventArgs);
            if (navigationResult)
            {
                // The platform is compared as a string. On iOS there is an extra 100 ms wait
                // before the tab switch is published.
                if (_deviceInfo.Platform == DevicePlatform.iOS.ToString())
                {
                    await Task.Delay(100);
                }
                // A successful checkout moves the app to the Documents root tab.
                Messenger.Publish(new ChangeSelectedTabMessage(this, RootTab.Documents, null));
            }
        }
        else
        {
            CheckoutCommand.RaiseCanExecuteChanged();
        }
    }

    /// <summary>
    /// Only PriceChanged changes the entity, by setting its price to the result's NewValue. The
    /// other listed types, and any value the switch does not list, do nothing.
    /// </summary>
    private static void ProcessValidationResultsForProduct(IMutableProductEntity mutableProductEntity,
        IEnumerable<ProductValidationResultEntity> validationResultEntities)
    {
        foreach (ProductValidationResultEntity validationResult in validationResultEntities)
        {
            switch (validationResult.ValidationType)
            {
                case ValidationType.PriceChanged:
                    mutableProductEntity.SetPrice(validationResult.NewValue);
                    break;
                case ValidationType.OutOfStock:
                case ValidationType.QuantityChanged:
                case ValidationType.OutOfStock | ValidationType.QuantityChanged:
                case ValidationType.IsEkd:
                    break;
            }
        }
    }

    private Dictionary<int, DocumentType> GenerateAvailableDocumentTypes(IList<DocumentType> typesToUse)
    {
        Dictionary<int, DocumentType> availableDocumentTypes = new();
        for (int i = 0; i < typesToUse.Count; i++)
        {
            availableDocumentTypes.Add(i, typesToUse[i]);
        }

        return availableDocumentTypes;
    }

    /// <summary>
    /// True when the cart products have more than one distinct NdsTypeId. An empty or single-group
    /// cart gives false.
    /// </summary>
    private bool ValidateVatGroupItems() =>
        _productsRepository.MutableProductsInCart
                           .Select(entity => entity.NdsTypeId)
                           .Distinct()
                           .ToList().Count > 1;

    /// <summary>
    /// True as soon as any cart product has IsForRequest set to false. An empty cart gives false.
    /// </summary>
    private bool ValidateNotForRequestItems() =>
        _productsRepository.MutableProductsInCart
                           .Any(p => !p.IsForRequest);

    /// <summary>
    /// A null, zero or negative total disables checkout.
    /// </summary>
    private bool CanCheckout() => _totalPrice.HasValue && _totalPrice > 0;
    
    private async Task OnCartItemQuantityChangedAsync(CartItemQuantityChangedEventArgs eventArgs)
    {
        // Forwards the edited product and its new quantity to the products facade. The item list
        // itself is not changed here.
        await _productsFacade.ChangeProductQuantityAsync(eventArgs.MutableProductEntity, eventArgs.Quantity);
    }

    private void OnProductPropertiesChanged(object sender, System.EventArgs e)
    {
        // Only notifies, and the binding's re-read of TotalPrice does the actual recalculation.
        RaisePropertyChanged(nameof(TotalPrice));
    }

    private void GoToScanTab()
    {
        Messenger.Publish(new ChangeSelectedTabMessage(this, RootTab.Scan, null));
    }

    private async Task NavigateToSearchClientFormAsync()
    {
        // Passes this view model as the first argument and null as the second.
        var eventArgs = new FindClientFormEventArgs(this, null);
        await NavigationManager.NavigateAsync<FindClientFormViewModel, FindClientFormEventArgs, bool>(eventArgs);
    }
}
