/*
 * Runs a product card screen as a carousel of three child pages (details, properties, leftover)
 * for one product found by vendor code. Prepare stores the vendor code and reads the tab titles
 * and the cart and price-tag permissions from the application elements factory. InitializeAsync
 * then loads the product, copies its tax and request fields, and drops the leftover tab for
 * services. Children are prepared and navigated by position up to the tab count, so the tab keys
 * and the ChildViewModels order must stay aligned. The details and properties pages reuse this
 * screen's add-to-cart command.
 */
using Assistant.Data.Entities.Documents.PriceLabels;
using Assistant.Data.Entities.Assortment.Goods.Product;
using Assistant.Extensions;
using Assistant.Facades;
using Assistant.Factories.ApplicationElements;
using Assistant.Managers;
using Assistant.Repositories;
using Assistant.Services;
using RENRILIO.Commands;
using RENRILIO.Platform;
using RENRILIO.ViewModel;
using Assistant.ViewModel.Abstract;
using Assistant.ViewModel.Product.Leftover;
using Assistant.Resources;
using System.Threading.Tasks;
using Assistant.Data.Application.ProductDetails;
using Assistant.Mappers;
using System.Collections.Generic;
using System;
using System.Linq;
using Assistant.Data.Entities.Assortment.ScanHistories;

namespace Assistant.ViewModel.Product.Details
{
    public class ProductDetailsRootViewModel : CarouselViewModel<ChildViewModel<HistoryProductEntity>, string>
    {
        /// <summary>
        /// Key of the leftover tab in CarouselTabsTitles and its selection index; it equals the
        /// position of _leftoverViewModel in ChildViewModels.
        /// </summary>
        private const int ProductInfoLeftOverKeyIndex = 2;
        private readonly ICartSyncFacade _cartSyncFacade;
        private readonly IProductsFacade _productsFacade;
        private readonly IPriceLabelsSyncFacade _priceLabelsSyncFacade;
        private readonly IPriceTagsRepository _priceTagsRepository;
        private readonly IApplicationElementsFactory _applicationElementsFactory;
        private readonly IDeviceInfo _deviceInfo;
        private readonly RENRILIO.Dialog.IDialog _dialog;
        private readonly ProductDetailsViewModel _detailsViewModel;
        private readonly ProductPropertiesViewModel _propertiesViewModel;
        private readonly ProductLeftoverViewModel _leftoverViewModel;
        private ProductDetailsInfo _productDetailsInfo;
        private string _vendorCode;
        private HistoryProductEntity? _historyProductEntity;
        /// <summary>
        /// These three values are copied from the loaded product in InitializeAsync and passed
        /// unchanged to the cart facade.
        /// </summary>
        private long _ndsTypeId;
        private decimal _ndsValue;
        private bool _isForRequest;
        private int _selectedProductInfoTypeIndex;

        public ProductDetailsRootViewModel(
            ICartSyncFacade cartSyncFacade,
            IProductsManager productsManager,
            IPriceLabelsSyncFacade priceLabelsSyncFacade,
            IPriceTagsRepository priceTagsRepository,
            IPlatformService platformService,
            IUserContext userContext,
            IApplicationElementsFactory applicationElementsFactory,
            IProductsFacade productsFacade,
            IDeviceInfo deviceInfo,
            RENRILIO.Dialog.IDialog dialog)
        {
            _priceLabelsSyncFacade = priceLabelsSyncFacade;
            _priceTagsRepository = priceTagsRepository;
            _applicationElementsFactory = applicationElementsFactory;
            _productsFacade = productsFacade;
            _deviceInfo = deviceInfo;
            _dialog = dialog;
            _cartSyncFacade = cartSyncFacade;

            // The commands are built before the child view models because they are assigned in the
            // child initializers; their can-execute checks read fields that stay unset until
            // InitializeAsync runs.
            AddToCartOrCloseCommand = new SafeAsyncCommand(AddToCartOrCloseAsync, CanAddToCartOrClose);
            AddToPriceTagsCommand = new SafeAsyncCommand(AddToPriceTagsAsync, CanAddToPriceTags);

            _detailsViewModel = new ProductDetailsViewModel(platformService, productsManager)
            {
                AddToCartOrCloseCommand = AddToCartOrCloseCommand,
            };

            _propertiesViewModel = new ProductPropertiesViewModel()
            {
                AddToCartOrCloseCommand = AddToCartOrCloseCommand,
            };

            _leftoverViewModel = new ProductLeftoverViewModel(productsManager, userContext, LocalizationFacade, dialog);

            GoToDetailsCommand = new SafeCommand(GoToDetails);
            GoToPropertiesCommand = new SafeCommand(GoToProperties);
            GoToLeftoverCommand = new SafeCommand(GoToLeftover);
            // The order 0, 1, 2 must match the tab keys and the cases in
            // SelectedProductInfoTypeIndex, because the prepare and show loops index this list by
            // tab position.
            ChildViewModels = new List<ChildViewModel<HistoryProductEntity>>()
            {
                _detailsViewModel,
                _propertiesViewModel,
                _leftoverViewModel,
            };
        }

        public bool IsOptionAddToCartAvailable { get; private set; }

        public bool IsOptionAddToPriceTagsAvailable { get; private set; }

        public int SelectedProductInfoTypeIndex
        {
            get => _selectedProductInfoTypeIndex;
            set
            {
                // SetProperty returns true only when the value changes, so selecting the current
                // tab again does not navigate. Any index other than 0, 1 or 2 throws.
                if (SetProperty(ref _selectedProductInfoTypeIndex, value))
                {
                    switch (_selectedProductInfoTypeIndex)
                    {
                        case 0:
                            GoToDetailsCommand.Execute();
                            break;
                        case 1:
                            GoToPropertiesCommand.Execute();
                            break;
                        case ProductInfoLeftOverKeyIndex:
                            GoToLeftoverCommand.Execute();
                            break;
                        default:
                            throw new NotImplementedException();
                    }
                }
            }
        }

        public override IList<ChildViewModel<HistoryProductEntity>> ChildViewModels { get; }

        public ISafeCommand GoToDetailsCommand { get; }

        public ISafeCommand GoToPropertiesCommand { get; }

        public ISafeCommand GoToLeftoverCommand { get; }

        public ISafeAsyncCommand AddToCartOrCloseCommand { get; }

        public ISafeAsyncCommand AddToPriceTagsCommand { get; }

        public override void Prepare(string parameter)
        {
            _vendorCode = parameter;

            _productDetailsInfo = _applicationElementsFactory.GetProductDetailsInfo();
            // The number of tab titles limits how many child view models are prepared and shown.
            CarouselTabsTitles = _productDetailsInfo.DetailsTypes;
            IsOptionAddToCartAvailable = _productDetailsInfo.CanAddToCart;
            IsOptionAddToPriceTagsAvailable = _productDetailsInfo.CanAddToPriceTags;
            // Both children get the same flag, so their add-to-cart buttons match what this
            // screen's command does.
            _detailsViewModel.IsOptionAddToCartAvailable = IsOptionAddToCartAvailable;
            _propertiesViewModel.IsOptionAddToCartAvailable = IsOptionAddToCartAvailable;
        }

        protected override async Task CallPrepareForChildViewModelsAsync()
        {
            // For a service product the leftover tab has already been removed, so Count is 2 and
            // only the details and properties pages are prepared. The null-forgiving operator
            // relies on _historyProductEntity already being loaded.
            for (int i = 0; i < CarouselTabsTitles.Count; i++)
            {
                ChildViewModels[i].Prepare(_historyProductEntity!);
            }
        }

        protected override async Task InitializeAsync()
        {
            // Uses the vendor code stored by Prepare, so Prepare must run before this method.
            _historyProductEntity = await _productsFacade.GetProductAsync(_vendorCode);

            _ndsTypeId = _historyProductEntity.NdsTypeId;
            _ndsValue = _historyProductEntity.NdsValue;
            _isForRequest = _historyProductEntity.IsForRequest;

            // Services have no leftovers. Removing key 2 makes Count 2, so both loops skip the
            // last child. Raising the change lets the view rebuild its tabs.
            if (_historyProductEntity.GoodType.IsService() && CarouselTabsTitles.ContainsKey(ProductInfoLeftOverKeyIndex))
            {
                CarouselTabsTitles.Remove(ProductInfoLeftOverKeyIndex);
                RaisePropertyChanged(nameof(CarouselTabsTitles));
            }

            // On Android the initial children are shown through the command. Elsewhere the base
            // initialization runs. Neither call is awaited, so this method can return before the
            // pages appear.
            if (_deviceInfo.IsAndroid())
            {
                ShowInitialChildViewModelsCommand.ExecuteAsync();
            }
            else
            {
                base.InitializeAsync();
            }
        }

        protected override async Task ShowInitialChildViewModelsAsync()
        {
            // Starts navigation to every visible child at once, then waits for all of them
            // together.
            var tasks = new List<Task>();
            for (int i = 0; i < CarouselTabsTitles.Count; i++)
            {
                tasks.Add(NavigationManager.NavigateAsync(ChildViewModels[i], _historyProductEntity!));
            }

            await Task.WhenAll(tasks);
        }

        private void GoToDetails()
        {
            // The page index comes from the list position rather than a constant, so it follows
            // any reordering of ChildViewModels.
            PageIndex = ChildViewModels.IndexOf(_detailsViewModel);
        }

        private void GoToProperties()
        {
            PageIndex = ChildViewModels.IndexOf(_propertiesViewModel);
        }

        private void GoToLeftover()
        {
            PageIndex = ChildViewModels.IndexOf(_leftoverViewModel);
        }

        private async Task AddToCartOrCloseAsync()
        {
            // When adding to the cart is not offered, the command only closes the screen.
            if (IsOptionAddToCartAvailable)
            {
                var product = _historyProductEntity?.Product;
                if (product == null)
                {
                    await _dialog.ShowAsync(Strings.ErrorTitle, Strings.UnknownExceptionErrorText, "Ок");
                    return;
                }

                // Adds exactly one unit, using the tax and request values captured at
                // initialization.
                await _cartSyncFacade.AddProductToCartAsync(product, _ndsTypeId, _ndsValue, _isForRequest, 1);
            }

            await CloseAsync();
        }

        private async Task AddToPriceTagsAsync()
        {
            // The priceTag is null when the product has not been loaded. An error dialog then
            // replaces the add-and-close.
            var priceTag = _historyProductEntity?.MapToMutablePriceTag();
            if (priceTag == null)
            {
                await _dialog.ShowAsync(Strings.ErrorTitle, Strings.UnknownExceptionErrorText, "Ок");
                return;
            }
            
            await _priceLabelsSyncFacade.AddPriceTagAsync(priceTag);
            await CloseAsync();
        }

        private bool CanAddToPriceTags()
        {
            if (!IsOptionAddToPriceTagsAvailable)
            {
                return false;
            }

            // Stays disabled while the draft price tags already contain this product, so one
            // product gets at most one draft tag.
            return _priceTagsRepository.MutablePriceTagsInDraft.FirstOrDefault(x => x.ProductId == _historyProductEntity?.ProductId) == null;
        }

        private bool CanAddToCartOrClose()
        {
            if (IsOptionAddToCartAvailable)
            {
                // Needs a loaded product with a positive price. A price of 0 disables adding. When
                // the cart option is off, the command is always enabled because it only closes the
                // screen.
                return _historyProductEntity != null && _historyProductEntity.Price > 0;
            }

            return true;
        }
    }
}
