/*
 * Base page for editing the accepted quantity of one online-order product. Subclasses set
 * ProductEntity, DocumentStatus and OrderId, and InitializeAsync reads them. InitializeAsync works
 * out whether refusals are editable, then builds one quantity cart item whose type depends on the
 * product's good flag and makes it the only entry of ProductList. AcceptedQuantity reads and
 * writes that item's quantity, and each quantity-change event raises its notification again.
 * Confirming runs the subclass validation, passes the result through the close completion source
 * and returns to the order details page.
 */
using System.Threading.Tasks;
using Assistant.Collections;
using Assistant.Data.Entities.Assortment.Goods.Product;
using Assistant.Data.Entities.Documents.Online.Details;
using Assistant.Data.Enums;
using Assistant.Data.Enums.OnlineDocuments;
using Assistant.EventArgs;
using Assistant.Extensions;
using Assistant.Factories.ApplicationElements;
using Assistant.ViewModel.Abstract;
using Assistant.ViewModel.Cart.CartItem;
using Assistant.ViewModel.OnlineOrders.Preview;
using RENRILIO.Commands;
using RENRILIO.Dialog;
using RENRILIO.ViewModel;

namespace Assistant.ViewModel.OnlineOrders.Abstract;

public abstract class BaseOnlineOrderEditQuantityViewModel : PageViewModel<(long orderId, OnlineOrderGoodEntity product, OnlineOrderDocumentStatus documentStatus), bool>
{
    private readonly IApplicationElementsFactory _applicationElementsFactory;
    private readonly ISafeAsyncCommand<CartItemQuantityChangedEventArgs> _cartItemQuantityChangedCommand;

    protected BaseOnlineOrderEditQuantityViewModel(
        IApplicationElementsFactory applicationElementsFactory,
        IDialog dialog)
    {
        _applicationElementsFactory = applicationElementsFactory;
        Dialog = dialog;
        _cartItemQuantityChangedCommand = new SafeAsyncCommand<CartItemQuantityChangedEventArgs>(OnQuantityChangedAsync);

        ConfirmQuantityCommand = new SafeAsyncCommand(ConfirmQuantityAsync, CanConfirmQuantity);

        ProductList = new SafeObservableCollection<QuantityDimensCartItemBaseViewModel>();
    }

    protected IDialog Dialog { get; }

    public double AcceptedQuantity
    {
        // Converts between the item's decimal quantity and a double for binding. It reads 0 before
        // initialization, but the setter needs MutableProductViewModel to exist already.
        get => (double)(MutableProductViewModel?.Quantity ?? 0);
        set => MutableProductViewModel.Quantity = (decimal)value;
    }

    public ISafeAsyncCommand ConfirmQuantityCommand { get; }

    public SafeObservableCollection<QuantityDimensCartItemBaseViewModel> ProductList { get; }

    public OnlineOrderGoodEntity ProductEntity { get; protected set; }

    public OnlineOrderDocumentStatus DocumentStatus { get; protected set; }

    public bool IsRefusesEditable { get; private set; }

    protected QuantityDimensCartItemBaseViewModel MutableProductViewModel { get; set; }

    protected long OrderId { get; set; }

    protected override async Task InitializeAsync()
    {
        await base.InitializeAsync();

        // Computed before GetMutableItem, because every item constructor takes IsRefusesEditable.
        IsRefusesEditable = _applicationElementsFactory.GetOnlineOrderInfo().GetIsRefusesEditable(DocumentStatus);
        await RaisePropertyChanged(nameof(IsRefusesEditable));

        MutableProductViewModel = GetMutableItem();
        await ProductList.ReplaceWithAsync(new[] { MutableProductViewModel });
    }

    protected virtual async Task OnQuantityChangedAsync(CartItemQuantityChangedEventArgs arg)
    {
        await RaisePropertyChanged(nameof(AcceptedQuantity));
    }

    private QuantityDimensCartItemBaseViewModel GetMutableItem()
    {
        const int deltaQuantity = -1;

        // The entity receives the line's AcceptedQuantity, while the line's Quantity goes
        // separately to the view model built below.
        var product = new MutableProductEntity(ProductEntity, 0L, 0m, false, ProductEntity.AcceptedQuantity, null, 0m);

        // Laminate gets the two-dimension item, Tile gets the three-dimension one, and every other
        // flag gets the single-quantity item.
        QuantityDimensCartItemBaseViewModel viewModel = product.UnitEntity.GoodFlag switch
        {
            GoodFlag.Laminate => new TwoQuantityDimensCartItemViewModel(LocalizationFacade, product, _cartItemQuantityChangedCommand, IsRefusesEditable, ProductEntity.Quantity, deltaQuantity),
            GoodFlag.Tile => new ThreeQuantityDimensCartItemViewModel(LocalizationFacade, product, _cartItemQuantityChangedCommand, IsRefusesEditable, ProductEntity.Quantity, deltaQuantity),
            _ => new OneQuantityDimensCartItemViewModel(LocalizationFacade, product, _cartItemQuantityChangedCommand, IsRefusesEditable, ProductEntity.Quantity, deltaQuantity)
        };

        return viewModel;
    }

    protected async Task ConfirmQuantityAsync()
    {
        // Stays false when there is no product, so the caller receives false and no validation
        // runs.
        var isValid = false;

        if (ProductEntity is not null)
        {
            isValid = await ValidateQuantitiesAsync(ProductEntity);
        }

        // The result is handed over before navigation, and the stack is then closed back to the
        // order details page without animation.
        CloseCompletionSource.SetResult(isValid);

        await NavigationManager.CloseToAsync<OnlineOrderDocumentDetailsViewModel>(animated: false);
    }

    protected abstract Task<bool> ValidateQuantitiesAsync(OnlineOrderGoodEntity entity);

    /// <summary>
    /// Subclasses can override this to block confirmation; by default confirming is always allowed.
    /// </summary>
    protected virtual bool CanConfirmQuantity() => true;
}
