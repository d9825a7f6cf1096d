/*
 * Shows where a scanned product is in stock across markets and, on request, the reserves at one
 * market. Prepare stores the product. InitializeAsync loads the current user and the leftovers
 * together, sorts them nearest first, drops empty stock except at the user's own market and fills
 * LeftoverItemsCollection. ShowReservesDetailsCommand loads reserves for a chosen row into
 * ReservesDetailsItemsCollection and then raises ShowReservesDetailsInteraction, so the view can
 * display them.
 */
using System;
using System.Collections.Generic;
using Assistant.Collections;
using Assistant.Data.Entities;
using Assistant.Data.Entities.Assortment.ScanHistories;
using Assistant.Data.Entities.Assortment.Goods;
using Assistant.Data.Entities.User;
using Assistant.Extensions;
using Assistant.Resources;
using Assistant.Managers;
using Assistant.ViewModel.ProductDetails.ProductLeftover;
using Assistant.ViewModel.Abstract;
using RENRILIO.Commands;
using RENRILIO.Dialog;
using RENRILIO.Localization.Facades;
using RENRILIO.Localization.ViewModels;
using RENRILIO.Reporting;
using RENRILIO.ViewModel;
using RENRILIO.ViewModel.Abstract;
using RENRILIO.Extensions;
using MvvmCross.ViewModels;
using System.Collections.Immutable;
using System.Linq;
using System.Threading.Tasks;

namespace Assistant.ViewModel.Product.Leftover
{
    public class ProductLeftoverViewModel : ChildViewModel<HistoryProductEntity>
    {
        private readonly IProductsManager _productsManager;
        private readonly IUserContext _userContext;
        private readonly ILocalizationFacade _localizationFacade;
        private readonly IDialog _dialog;
        private readonly MvxInteraction _showReservesDetailsInteraction;

        private IProductEntity _productEntity;
        private UserEntity _currentUser;
        /// <summary>
        /// Immutable snapshot of the rows built in InitializeAsync; LeftoverItemsCollection is
        /// filled from it.
        /// </summary>
        private IImmutableList<ProductLeftoverItemBaseViewModel> _originalProductLeftoverViewModels;

        public ProductLeftoverViewModel(IProductsManager productsManager, IUserContext userContext,
            ILocalizationFacade localizationFacade, IDialog dialog)
        {
            _productsManager = productsManager;
            _userContext = userContext;
            _localizationFacade = localizationFacade;
            _dialog = dialog;
            _showReservesDetailsInteraction = new MvxInteraction();

            LeftoverItemsCollection = new SafeObservableCollection<ProductLeftoverItemBaseViewModel>();
            ReservesDetailsItemsCollection = new SafeObservableCollection<ProductReserveDetailsItemViewModel>();

            ShowReservesDetailsCommand = new SafeAsyncCommand<ProductLeftoverItemBaseViewModel>(ShowReservesDetailsAsync);
        }

        public SafeObservableCollection<ProductLeftoverItemBaseViewModel> LeftoverItemsCollection { get; }

        public SafeObservableCollection<ProductReserveDetailsItemViewModel> ReservesDetailsItemsCollection { get; }

        public ISafeAsyncCommand<ProductLeftoverItemBaseViewModel> ShowReservesDetailsCommand { get; }

        /// <summary>
        /// Событие показа деталей резервирования
        /// </summary>
        public IMvxInteraction ShowReservesDetailsInteraction => _showReservesDetailsInteraction;

        /// <summary>
        /// The HistoryProductEntity is kept through the IProductEntity interface; later code reads
        /// only VendorCode, UnitEntity.Name and ProductId from it.
        /// </summary>
        public override void Prepare(HistoryProductEntity parameter) => _productEntity = parameter;

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();

            // Without a product or a vendor code nothing is loaded, and both collections stay
            // empty.
            if (_productEntity == null || _productEntity?.VendorCode == null)
            {
                return;
            }

            Task<UserEntity> getCurrentUserTask = _userContext.GetCurrentUserAsync();
            Task<IList<ProductLeftoverEntity>> getProductLeftoversTask =
                _productsManager.GetProductLeftoversAsync(_productEntity.VendorCode);

            // Both requests run at the same time; if either one fails, the exception from WhenAll
            // ends initialization before any row is built.
            await Task.WhenAll(getCurrentUserTask, getProductLeftoversTask);

            _currentUser = getCurrentUserTask.Result;

            // Sorting comes before filtering, so the remaining rows keep nearest-first order.
            // Example: a row with Rest 0 at another market is dropped, while the user's own market
            // stays and is shown with zero stock.
            _originalProductLeftoverViewModels = getProductLeftoversTask.Result
                .OrderBy(p => p.Distance)
                .Where(productLeftover => productLeftover.Rest > decimal.Zero || IsCurrentMarket(productLeftover.Prefix))
                .Select(CreateProductLeftoverItemViewModel)
                .ToImmutableList();

            await LeftoverItemsCollection.ReplaceWithAsync(_originalProductLeftoverViewModels);
        }

        private bool IsCurrentMarket(string marketCode)
        {
            // If the user has no market the right side is null, and then only a leftover whose
            // Prefix is also null counts as current.
            return marketCode == _currentUser.MarketEntity?.Prefix;
        }

        private ProductLeftoverItemBaseViewModel CreateProductLeftoverItemViewModel(ProductLeftoverEntity entity)
        {
            // The user's current market gets its own item type; both item types receive the
            // product's unit name for display.
            return IsCurrentMarket(entity.Prefix)
                ? new ProductLeftoverCurrentMarketItemViewModel(entity, _productEntity?.UnitEntity.Name,
                    _localizationFacade)
                : new ProductLeftoverItemViewModel(entity, _productEntity?.UnitEntity.Name, _localizationFacade);
        }

        private async Task ShowReservesDetailsAsync(ProductLeftoverItemBaseViewModel leftoverItemBaseViewModel)
        {
            // The loading state covers only the request. The finally block returns to Idle even
            // when the request throws, and the exception then leaves this method.
            ViewModelState = ViewModelState.Loading;

            IList<ProductReservesEntity> reservesEntities;
            try
            {
                reservesEntities = await _productsManager.GetProductReservesAsync(_productEntity.ProductId,
                    leftoverItemBaseViewModel.MarketId);
            }
            finally
            {
                ViewModelState = ViewModelState.Idle;
            }

            // An empty result shows a dialog naming the market instead of opening the details; the
            // reserves collection keeps whatever it held before.
            if (reservesEntities.IsEmpty())
            {
                var message = string.Format(Strings.LeftoverNoReservesAtMarketText,
                    leftoverItemBaseViewModel.MarketName);

                await _dialog.ShowAsync(Strings.Ops, message, "Ок");

                await Task.Delay(100);
                return;
            }

            var reservesIemViewModels = reservesEntities.Select(reserve =>
                new ProductReserveDetailsItemViewModel(reserve, LocalizationFacade) as
                    ProductReserveDetailsItemViewModel).ToImmutableList();

            // The collection is replaced before the interaction is raised, so the view that reacts
            // to it finds the new rows already in place.
            await ReservesDetailsItemsCollection.ReplaceWithAsync(reservesIemViewModels);

            _showReservesDetailsInteraction?.Raise();
        }
    }
}
