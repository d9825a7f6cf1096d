/*
 * Runs a scanning screen that turns camera scans or manually typed codes into product lookups, and
 * can keep a paginated scan-history list under the camera. Scans arrive through
 * EnterCodeFromScanCommand or EnterCodeManuallyCommand. QR codes, EAN-13 codes with the VygodaCode
 * prefix and manual entries go through ScanGoodAsync, and other formats go through
 * ScannerViewModel.ScanAsync. The ScanMode given to Prepare decides whether a found product opens
 * its details page or is written to history through the product and scan-history facades. In
 * history mode a placeholder row marked IsProductSearchInProgress is inserted at index 0 during
 * the lookup, then replaced or removed. Camera permission is rechecked when the view is created
 * and again on returning to the foreground.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Assistant.Collections;
using Assistant.Data.Entities.Assortment.ScanHistories;
using Assistant.Data.Entities.Scanner;
using Assistant.Data.Enums;
using Assistant.Data.Enums.Scanner;
using Assistant.EventArgs;
using Assistant.Exceptions;
using Assistant.Extensions;
using Assistant.Facades;
using Assistant.Handlers.DeepLinks;
using Assistant.Managers;
using Assistant.Managers.Scanner;
using Assistant.ViewModel.Abstract;
using Assistant.ViewModel.Product.Details;
using Assistant.ViewModel.Product.Search;
using Assistant.ViewModel.Scan.Items;
using RENRILIO.Commands;
using RENRILIO.DeviceServices.Managers;
using RENRILIO.Dialog;
using RENRILIO.Extensions;
using RENRILIO.Platform;
using RENRILIO.ViewModel.Abstract;
using MvvmCross.ViewModels;
using Strings = Assistant.Resources.Strings;
using Assistant.Factories.ApplicationElements;
using Assistant.ViewModel.Denied;
using Assistant.Data.Application.ProductDetails;
using RENRILIO.Reporting;
using RENRILIO.Data.Entities;

namespace Assistant.ViewModel.Scan
{
    public class ScanViewModel : ChildWithObservableItemsPaginatedViewModel<HistoryProductEntity, IScanHistoryFacade, LoadingScanHistoryItemViewModel, LoadingScanHistoryItemViewModel>, IViewModel<ScanMode>
    {
        /// <summary>
        /// An EAN-13 code starting with this prefix is treated like a QR code: its product code is
        /// extracted through the products manager instead of being passed to ScannerViewModel.
        /// </summary>
        private const string VygodaCode = "27";
        /// <summary>
        /// Because this constant is true, every camera scan vibrates the device before the lookup
        /// starts.
        /// </summary>
        private const bool IsVibrationUseful = true;

        /// <summary>
        /// Raise passes a message string to the interaction's subscribers; every scan error message
        /// shown by this class goes through it.
        /// </summary>
        private readonly MvxInteraction<string> _errorDuringScanningInteraction;

        private readonly Managers.IProductsManager _productsManager;
        private readonly IProductsFacade _productsFacade;
        private readonly ICartSyncFacade _cartSyncFacade;
        private readonly IScanHistoryFacade _scanHistoryFacade;
        private readonly IOnUiThreadRunner _onUiThreadRunner;
        private readonly IApplicationElementsFactory _applicationElementsFactory;
        private readonly IDialog _dialog;
        private readonly IScannerManager _scannerManager;

        private bool _isProductCodeEnteredManually;
        private ProductDetailsInfo _productDetailsInfo;
        private bool _isProductLoading;
        /// <summary>
        /// Starts as the placeholder label, is replaced by the typed code, and is restored when
        /// manual entry is cancelled.
        /// </summary>
        private string _enterCodeManuallyString = Strings.EnterManuallyText;

        public ScanViewModel(Managers.IProductsManager productsManager, IProductsFacade productsFacade, ICartSyncFacade cartSyncFacade, IScanHistoryFacade scanHistoryFacade, IDeviceInfo deviceInfo, IOnUiThreadRunner onUiThreadRunner, IApplicationElementsFactory applicationElementsFactory, IDialog dialog, IScannerManager scannerManager, IDeepLinksHandler deepLinksHandler) : base(scanHistoryFacade)
        {
            _productsManager = productsManager;
            _productsFacade = productsFacade;
            _cartSyncFacade = cartSyncFacade;
            _scanHistoryFacade = scanHistoryFacade;
            _onUiThreadRunner = onUiThreadRunner;
            _applicationElementsFactory = applicationElementsFactory;
            _dialog = dialog;
            _scannerManager = scannerManager;
            // Built here rather than injected, and given the same scanner manager, UI-thread
            // runner and messenger that this view model uses.
            ScannerViewModel = new ScannerViewModel(deviceInfo, onUiThreadRunner, scannerManager, deepLinksHandler, Messenger);

            _errorDuringScanningInteraction = new MvxInteraction<string>();

            EnterCodeManuallyCommand = new SafeAsyncCommand(OnEnterCodeManuallyAsync);
            EnterCodeFromScanCommand = new SafeAsyncCommand<ScanResultEntity>(OnCodeEnteredFromScanAsync);
            NavigateToScanHistoryCommand = new SafeCommand(NavigateToScanHistoryAsync);
        }

        /// <summary>
        /// Set only by Prepare. ScanGoodAsync throws for any value other than WithoutScanHistory
        /// and WithScanHistory.
        /// </summary>
        public ScanMode ScanMode { get; private set; }

        public ScannerViewModel ScannerViewModel { get; }
        public ISafeAsyncCommand EnterCodeManuallyCommand { get; }
        public ISafeCommand NavigateToScanHistoryCommand { get; }

        //Это комманда, а не ивент. Данная конструкция создана для умной обработки свойства ошибки при сканировании товара
        public ISafeAsyncCommand<ScanResultEntity> EnterCodeFromScanCommand { get; }
        public IMvxInteraction<string> ErrorDuringScanningInteraction => _errorDuringScanningInteraction;

        public bool IsProductLoading
        {
            get => _isProductLoading;
            set => SetProperty(ref _isProductLoading, value);
        }
        public string EnterCodeManuallyString
        {
            get => _enterCodeManuallyString;
            set => SetProperty(ref _enterCodeManuallyString, value);
        }
        public bool IsProductCodeEnteredManually
        {
            get => _isProductCodeEnteredManually;
            set => SetProperty(ref _isProductCodeEnteredManually, value);
        }

        protected override Task InitializeAsync()
        {
            // Until this is set, new item view models get add-to-cart disabled (null ?? false).
            // CanAddHistoryItemToCart instead skips its early return when the value is null (null
            // == false is false) and falls through to the price check.
            _productDetailsInfo = _applicationElementsFactory.GetProductDetailsInfo();
            return base.InitializeAsync();
        }
        protected override IList<LoadingScanHistoryItemViewModel> GetItemViewModelsCollection(IEnumerable<HistoryProductEntity> entities)
        {
            // In this mode no item view models are built, so the list stays empty even if entities
            // arrive.
            if (ScanMode == ScanMode.WithoutScanHistory)
                return Enumerable.Empty<LoadingScanHistoryItemViewModel>().ToList();

            return entities
                .Select(entity => new LoadingScanHistoryItemViewModel(LocalizationFacade, entity, _productDetailsInfo?.CanAddToCart ?? false))
                .ToList();
        }

        protected override Task<PaginatedDataEntity<HistoryProductEntity>> GetPaginatedDataEntityAsync(int pageIndexToLoad = 0)
        {
            // The facade is not queried in this mode; an empty page is returned straight away.
            if (ScanMode == ScanMode.WithoutScanHistory)
                return Task.FromResult(PaginatedDataEntity<HistoryProductEntity>.Empty());
            return _scanHistoryFacade.LoadDataAsync(pageIndexToLoad);
        }

        public void Prepare(ScanMode parameter)
        {
            ScanMode = parameter;
        }

        public override async void ViewCreated()
        {
            base.ViewCreated();
            await CheckPermissionsAsync();
        }

        protected override void DidEnterBackground(object sender, System.EventArgs e)
        {
            // Also turned off before each navigation away, so the torch is not left on behind
            // another screen.
            ScannerViewModel.IsFlashlightTurnedOn = false;
            base.DidEnterBackground(sender, e);
        }

        protected override async void WillEnterForeground(object sender, System.EventArgs e)
        {
            base.WillEnterForeground(sender, e);
            await CheckPermissionsAsync();
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            base.ViewDestroy(viewFinishing);
            // History is cleared only when the view is finishing; a destroy without finishing
            // keeps both the facade data and the list.
            if (viewFinishing)
            {
                ClearLocalData();
            }
        }

        protected override async Task SelectItemAsync(LoadingScanHistoryItemViewModel itemViewModel)
        {
            await base.SelectItemAsync(itemViewModel);
            // Placeholders still searching and rows without an entity ignore taps.
            if (!itemViewModel.IsProductSearchInProgress && itemViewModel.Entity != null)
            {
                ScannerViewModel.IsFlashlightTurnedOn = false;
                if (itemViewModel.Entity != null && !string.IsNullOrEmpty(itemViewModel.Entity.VendorCode))
                {
                    await NavigationManager.NavigateAsync<ProductDetailsRootViewModel, string>(itemViewModel.Entity.VendorCode);
                }
                else
                {
                    // The details page is opened by vendor code, so without one the failure is
                    // logged and a generic error dialog is shown after a 100 ms wait.
                    RenrilioLogger.Error(GetType(), $"Product entity is null or with Product with id='{itemViewModel.Entity?.ProductId}' has no vendor code");
                    await Task.Delay(100);
                    await _dialog.ShowAsync(Strings.ErrorTitle, Strings.UnknownExceptionErrorText, "Ок");
                }
            }
        }

        protected override void OnCollectionChangedAdd(PaginatedCollectionChangedEventArgs<HistoryProductEntity> args)
        {
            // Only the newly added entities are mapped; args.Entities is the full list and is used
            // only to find the insert position.
            List<HistoryProductEntity> histories = args.NotifyCollectionChangedEventArgs.NewItems.Cast<HistoryProductEntity>().ToList();
            IList<LoadingScanHistoryItemViewModel> viewModels = GetItemViewModelsCollection(histories);
            // An empty result is expected in WithoutScanHistory mode, where the add is dropped.
            if (viewModels.IsEmpty() && ScanMode == ScanMode.WithoutScanHistory)
                return;
            // With one new entity, the first row with Id <= 0 that is no longer searching is
            // overwritten in place. ScanProductSafeAsync clears that flag on the placeholder just
            // before writing to history. With no such row, the item is inserted at its index in
            // args.Entities, for example index 0 for the top. Batches such as page loads are
            // appended at the end.
            if (histories.Count == 1)
            {
                LoadingScanHistoryItemViewModel newHistory = viewModels.First();
                int newPosition = args.Entities.IndexOf(histories.First());
                LoadingScanHistoryItemViewModel temp = PaginatedItemsCollection.FirstOrDefault(item => item.Id <= 0 && !item.IsProductSearchInProgress);
                if (temp != null)
                {
                    int position = PaginatedItemsCollection.IndexOf(temp);
                    PaginatedItemsCollection[position] = newHistory;
                }
                else
                {
                    PaginatedItemsCollection.Insert(newPosition, newHistory);
                }
            }
            else
            {
                PaginatedItemsCollection.AddRange(viewModels);
            }
        }

        protected override void OnCollectionChangedReset(PaginatedCollectionChangedEventArgs<HistoryProductEntity> args)
        {
            // Entities whose index CanDelete accepts are dropped before the reset. IndexOf returns
            // the first match, so duplicate entities are all judged by the index of the first one.
            SafeObservableCollection<HistoryProductEntity> safeEntities = new SafeObservableCollection<HistoryProductEntity>(args.Entities.Where(entity => !CanDelete(args.Entities.IndexOf(entity))));

            // If GetActualArgs returns null, no reset is forwarded to the base class.
            var actualArgs = PaginatedItemsCollection.GetActualArgs(args, safeEntities);
            if (actualArgs != null)
            {
                base.OnCollectionChangedReset(actualArgs);
            }
        }

        public override bool IsSelectionMode { get => false; }

        protected override async Task AddItemToCartAsync(LoadingScanHistoryItemViewModel loadingScanHistoryItemViewModel)
        {
            var productItem = loadingScanHistoryItemViewModel.Entity;
            if (productItem != null)
            {
                // The product's own NdsTypeId, NdsValue and IsForRequest values are passed
                // unchanged to the cart sync facade.
                await _cartSyncFacade.AddProductToCartAsync(productItem, productItem.NdsTypeId, productItem.NdsValue, productItem.IsForRequest);
            }
        }

        protected override bool CanAddHistoryItemToCart(int index)
        {
            // Only an explicit false blocks adding; a missing info object lets the price check
            // decide.
            if (_productDetailsInfo?.CanAddToCart == false)
            {
                return false;
            }
            if (TryGetElementAtOrDefault(index, out var entity))
            {
                // The price must be strictly positive. A zero price, or an index with no element,
                // returns false.
                return entity.Price > 0m;
            }
            return false;
        }

        private void NavigateToScanHistoryAsync()
        {
            ScannerViewModel.IsFlashlightTurnedOn = false;
            // The navigation task is not awaited, so this method returns as soon as navigation has
            // started.
            NavigationManager.NavigateAsync<ScanHistoryViewModel>();
        }
        private async Task OnCodeEnteredFromScanAsync(ScanResultEntity scanResult)
        {
            try
            {
                if (IsVibrationUseful)
                {
                    Microsoft.Maui.Devices.Vibration.Vibrate();
                }
                IsProductLoading = true;
                // A QR code, or an EAN-13 code starting with the prefix, takes the product-code
                // path. An EAN-13 code with any other prefix, or any other format, goes to
                // ScannerViewModel.
                if (scanResult.Format == ScanFormat.QR || (scanResult.Format == ScanFormat.Ean13 && scanResult.Code.StartsWith(VygodaCode)))
                {
                    string barcode = _productsManager.GetProductCodeFromScan(scanResult.Code);
                    await ScanGoodAsync(barcode);
                }
                else
                {
                    await ScanSafeAsync(scanResult);
                }
            }
            catch (InvalidQrCodeException ex)
            {
                // After ThrowThenHandle, the user sees the invalid-QR message. Other exception
                // types leave the command, and the finally block still resets IsProductLoading.
                ex.ThrowThenHandle();
                _errorDuringScanningInteraction?.Raise(Strings.InvalidQrCodeScannedMessageText);
            }
            finally
            {
                IsProductLoading = false;
            }
        }

        private async Task ScanGoodAsync(string productCode)
        {
            switch (ScanMode)
            {
                case ScanMode.WithoutScanHistory:
                    await ScanProductSafeAndNavigateToDetailsAsync(productCode);
                    break;
                case ScanMode.WithScanHistory:
                    // The placeholder row goes in before the lookup so the top row shows the code
                    // while the search runs.
                    InsertTempHistoryItem(productCode);
                    await ScanProductSafeAsync(productCode);
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(ScanMode));
            }
        }

        /// <summary>
        /// Метод для сканирования товара, если нет ошибки отсутствия товара или АЦиза
        /// </summary>
        private async Task ScanSafeAsync(ScanResultEntity scanResult)
        {
            try
            {
                // The same flag tells ScannerViewModel whether to record the scan and decides the
                // local write below. Only ScanGoodOutputEntity results are stored; other output
                // types are not written.
                bool writeToHistory = ScanMode == ScanMode.WithScanHistory;
                ScanOutputEntity scanOutputEntity = await ScannerViewModel.ScanAsync(scanResult, writeToHistory);
                if (writeToHistory && scanOutputEntity is ScanGoodOutputEntity scanGood)
                {
                    WriteProductToHistory(scanGood.HistoryProductEntity);
                }
            }
            catch (ProductNotFoundException)
            {
                // This path inserts no placeholder, so RemoveTempHistoryItem inside the handler
                // removes only a row that is still marked as searching.
                await HandleProductSpecificException(Strings.ProductNotFound);
            }
            catch (ProductIsAutException)
            {
                await HandleProductSpecificException(Strings.ProductScanIsAutWarningText);
            }
        }

        private void WriteProductToHistory(HistoryProductEntity historyProductEntity)
        {
            // The product's properties are updated in the repository before its history entry is
            // inserted.
            _productsFacade.UpdateProductPropertiesInRepository(historyProductEntity.Product);
            _scanHistoryFacade.Insert(historyProductEntity);
        }

        private async Task OnEnterCodeManuallyAsync()
        {
            ScannerViewModel.IsFlashlightTurnedOn = false;
            string productCode = await NavigationManager.NavigateAsync<EnterCodeManuallyViewModel, string>();
            // A null or empty result means no code was entered, so only the label is restored.
            if (string.IsNullOrEmpty(productCode))
            {
                EnterCodeManuallyString = Strings.EnterManuallyText;
            }
            else
            {
                try
                {
                    IsProductLoading = true;
                    EnterCodeManuallyString = productCode;
                    IsProductCodeEnteredManually = true;
                    await ScanGoodAsync(productCode);
                }
                finally
                {
                    IsProductLoading = false;
                }
            }
        }

        private void InsertTempHistoryItem(string productCode)
        {
            // The placeholder is built from the bare code and is found later through its
            // IsProductSearchInProgress flag.
            LoadingScanHistoryItemViewModel tempHistoryItem = new LoadingScanHistoryItemViewModel(LocalizationFacade, productCode);
            PaginatedItemsCollection.Insert(0, tempHistoryItem);
        }
        private async Task ScanProductSafeAsync(string productCode)
        {
            try
            {
                // The second argument is true here and false in
                // ScanProductSafeAndNavigateToDetailsAsync, matching whether the scan belongs in
                // history.
                ScanGoodOutputEntity scanGoodOutput = await _scannerManager.ScanGoodAsync(new ScanResultEntity(productCode, ScanFormat.Unknown), true);
                // Index 0 is taken to be the placeholder inserted just before this call. Clearing
                // its flag lets OnCollectionChangedAdd find and replace it when the history insert
                // arrives.
                PaginatedItemsCollection[0].IsProductSearchInProgress = false;
                WriteProductToHistory(scanGoodOutput.HistoryProductEntity);
            }
            catch (ProductNotFoundException)
            {
                await HandleProductSpecificException(Strings.ProductNotFound);
            }
            catch (ProductIsAutException)
            {
                await HandleProductSpecificException(Strings.ProductScanIsAutWarningText);
            }
            catch (Exception)
            {
                RemoveTempHistoryItem();
                throw;
            }
        }

        private async Task HandleProductSpecificException(string errorMessage)
        {
            // Both steps run on the UI thread: the message is raised first, and the placeholder is
            // removed 500 ms later.
            await _onUiThreadRunner.RunAsync(async () =>
            {
                _errorDuringScanningInteraction?.Raise(errorMessage);
                await Task.Delay(500);
                RemoveTempHistoryItem();
            });
        }

        private async Task ScanProductSafeAndNavigateToDetailsAsync(string productCode)
        {
            try
            {
                var scanGoodOutput = await _scannerManager.ScanGoodAsync(new ScanResultEntity(productCode, ScanFormat.Unknown), false);

                ScannerViewModel.IsFlashlightTurnedOn = false;
                // The vendor code is the key for the details page; an empty one leads to the
                // logged error and dialog below.
                if (!string.IsNullOrEmpty(scanGoodOutput.HistoryProductEntity.VendorCode))

                {
                    await NavigationManager.NavigateAsync<ProductDetailsRootViewModel, string>(scanGoodOutput.HistoryProductEntity.VendorCode);
                }
                else
                {
                    RenrilioLogger.Error(GetType(), $"Product entity is null or product with id='{productCode}' has no vendor code");
                    await Task.Delay(100);
                    await _dialog.ShowAsync(Strings.ErrorTitle, Strings.UnknownExceptionErrorText, "Ок");
                }
            }
            catch (ProductNotFoundException)
            {
                // Only not-found is caught here. Other exceptions, including
                // ProductIsAutException, propagate to the calling command. No placeholder exists
                // in this mode, so there is nothing to remove.
                _errorDuringScanningInteraction?.Raise(Strings.ProductNotFound);
            }
        }

        private async Task CheckPermissionsAsync()
        {
            // If permission is refused, the denied screen is shown and its bool result is awaited
            // but not used. Stored history is then cleared.
            bool cameraPermissionGranted = await ScannerViewModel.CheckAndRequestCameraPermissionAsync();
            if (!cameraPermissionGranted)
            {
                await NavigationManager.NavigateAsync<CameraPermissionDeniedViewModel, bool>();
                ClearLocalData();
            }
        }


        private void RemoveTempHistoryItem()
        {
            // Only the first searching row is removed; if several placeholders exist, each call
            // removes one.
            LoadingScanHistoryItemViewModel tempHistoryItem = PaginatedItemsCollection.FirstOrDefault(item => item.IsProductSearchInProgress);
            if (tempHistoryItem != null)
            {
                PaginatedItemsCollection.Remove(tempHistoryItem);
            }
        }

        private void ClearLocalData()
        {
            // The facade's data and the visible list are cleared separately, so both end up empty.
            _scanHistoryFacade.Clear();
            PaginatedItemsCollection.Clear();
        }
    }
}
