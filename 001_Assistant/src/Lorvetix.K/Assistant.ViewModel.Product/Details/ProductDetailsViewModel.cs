/*
 * Screen model for one product's details: Prepare stores the passed product, and InitializeAsync
 * derives display texts, stock state, badges, old price and an HTML description from it, loads
 * barcodes through the products manager and then raises one all-properties change. Commands copy a
 * chosen barcode to the clipboard and then signal the view through an interaction, or open the
 * photo screen with the product's image paths.
 */
using Assistant.Collections;
using Assistant.Data.Entities.Assortment.ScanHistories;
using Assistant.Extensions;
using Assistant.Managers;
using Assistant.Resources;
using Assistant.Services;
using Assistant.ViewModel.Product.Photo;
using RENRILIO.Commands;
using RENRILIO.Extensions;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using MvvmCross.ViewModels;

namespace Assistant.ViewModel.Product.Details;

public class ProductDetailsViewModel : ProductChildViewModel<HistoryProductEntity>
{
    #region Finals

    private readonly IPlatformService _platformService;
    private readonly IProductsManager  _productsManager;
    #endregion

    #region Values

    /// <summary>
    /// Set only by Prepare and read by the properties and helpers below, mostly through
    /// null-conditional access.
    /// </summary>
    private HistoryProductEntity _productEntity;

    #endregion

    #region Properties

    public string Title => _productEntity?.Name;
    public string Description { get; private set; }
    public string ImagePath => _productEntity?.PreviewPicture;
    public decimal? Price => _productEntity?.Price;
    public string OldPrice { get; private set; }
    public bool HasOldPrice => OldPrice?.IsNotEmpty() == true;
    public string CurrencyPerQuantityType { get; private set; }
    public HistoryProductEntity Entity { get; private set; }
    public string VendorCode => _productEntity?.VendorCode;
    public string Barcode => _productEntity?.BarCode;
    public bool IsInStock { get; private set; }
    public string InStockText { get; private set; }

    public ISafeAsyncCommand<TextItemViewModel> CopyBarcodeCommand { get; }
    public ISafeAsyncCommand OpenProductPhotoCommand { get; }
    public SafeObservableCollection<TextItemViewModel> Barcodes { get; }
    public MvxInteraction BarcodeCopiedInteraction { get; }
    public SafeObservableCollection<BadgeItemViewModel> ProductBadges { get; }
    #endregion

    public ProductDetailsViewModel(IPlatformService platformService, IProductsManager productsManager)
    {
        _platformService = platformService;
        _productsManager = productsManager;

        Barcodes = new SafeObservableCollection<TextItemViewModel>();

        CopyBarcodeCommand = new SafeAsyncCommand<TextItemViewModel>(CopyBarcodeAsync);
        OpenProductPhotoCommand = new SafeAsyncCommand(OpenProductPhotoAsync);
        BarcodeCopiedInteraction = new MvxInteraction();

        ProductBadges = new SafeObservableCollection<BadgeItemViewModel>();
    }

    #region Override

    public override void Prepare(HistoryProductEntity parameter)
    {
        _productEntity = parameter;
    }

    /// <summary>
    /// Runs after Prepare, so the product is available; values go through private auto-property
    /// setters that raise no notifications, which is why RaiseAllPropertiesChanged comes last,
    /// after the barcodes load.
    /// </summary>
    protected override async Task InitializeAsync()
    {
        await base.InitializeAsync();

        Entity = _productEntity;
        CurrencyPerQuantityType = _productEntity?.GoodType.ToFormattedCurrencyPerQuantityType(_productEntity.UnitEntity);

        // A product counts as in stock when its rests are ignored or it reports stock; a null
        // product counts as out of stock.
        var isInStock = _productEntity?.IsRestsIgnored == true || _productEntity?.IsInStock == true;
        InStockText = isInStock ? Strings.InStockText : Strings.NotInStockText;
        IsInStock = isInStock;

        ProductBadges.ReplaceWith(_productEntity?.ProductBadges.AsEnumerable(LocalizationFacade));

        // Without an old price OldPrice stays null and HasOldPrice false; otherwise it reads as
        // formatted price, currency text, a slash and the unit name.
        if (_productEntity?.OldPrice != null)
        {
            var formattedOldPrice = _productEntity.OldPrice.Value.ToPriceFormattedString();
            OldPrice = $@"{formattedOldPrice} {Strings.CurrencyUahText}/{_productEntity?.UnitEntity.Name}";
            RaisePropertyChanged(() => HasOldPrice);
        }

        // Non-HTML text is used as is; HTML gets its image sources rewritten against a fixed base
        // address and platform fonts applied. With no product the whole chain short-circuits and
        // Description is null.
        Description =_productEntity?.DetailText.IsHtml()==false ? _productEntity?.DetailText : _productEntity?.DetailText.UpdateImageSourcesInHtml("https://alrivel.ua")
            .ApplyHtmlStyles(_platformService.GetPlatformHtmlFonts());

        await InitBarcodesAsync();

        RaiseAllPropertiesChanged();
    }

    #endregion
    #region Commands

    private async Task CopyBarcodeAsync(TextItemViewModel textItem)
    {
        await Clipboard.SetTextAsync(textItem.Text);
        BarcodeCopiedInteraction.Raise();
    }


    private async Task OpenProductPhotoAsync()
    {
        if(_productEntity?.ImagePaths.IsNotEmpty() != true)
            return;

        await NavigationManager.NavigateAsync<ProductPhotoViewModel, IList<string>>(_productEntity.ImagePaths);
    }

    #endregion

    #region Helpers

    /// <summary>
    /// Prefers the manager's barcode list; when it is null or empty, falls back to the product's
    /// own barcode if non-empty, e.g. no fetched codes and Barcode "123" yields one item, while
    /// both missing replaces the collection with an empty list.
    /// </summary>
    private async Task InitBarcodesAsync()
    {
        if (_productEntity is null)
            return;

        var barcodes = await _productsManager.GetBarcodesAsync(_productEntity.ProductId);

        var items = new List<TextItemViewModel>();
        if (barcodes == null ||barcodes.IsEmpty())
        {
            if (string.IsNullOrEmpty(Barcode) == false)
                items.Add(new TextItemViewModel(Barcode));
        }
        else
            items = barcodes.Select(x => new TextItemViewModel(x)).ToList();

        await Barcodes.ReplaceWithAsync(items);
    }

    #endregion
}
