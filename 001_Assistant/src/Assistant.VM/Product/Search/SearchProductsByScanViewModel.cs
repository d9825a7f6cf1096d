/*
 * Looks up products by scanned or typed codes and keeps the results as a scan history in
 * ItemsCollection, newest first. Each code first gets a placeholder row, tracked in
 * _tempHistoryItems. ScanProductSafeAsync then asks the products facade, removes the placeholder,
 * and either adds the product, moves an earlier row for it to the top, or shows a dialog. The
 * history command hands the collected entities to another page and closes this one with the
 * products that page returns. CloseCompletionSource is cancelled if the view finishes while it is
 * still pending.
 */
using Acr.UserDialogs;
using Assistant.Data.Application.ProductDetails;
using Assistant.Data.Entities.Assortment.ScanHistories;
using Assistant.Data.Entities.Scanner;
using Assistant.Data.Enums.Catalog;
using Assistant.Exceptions;
using Assistant.ViewModel.Abstract;
using Assistant.Factories.ApplicationElements;
using Assistant.Collections;
using Assistant.Managers;
using Assistant.ViewModel.Scan;
using Assistant.ViewModel.Scan.Items;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RENRILIO.Commands;
using RENRILIO.Dialog;
using RENRILIO.Platform;
using Microsoft.AppCenter.Crashes;
using Assistant.Extensions;
using Assistant.Resources;
using RENRILIO.DeviceServices.Managers;
using RENRILIO.Reporting;
using RENRILIO.ViewModel;
using RENRILIO.ViewModel.Abstract;
using RENRILIO.Extensions;
using Assistant.Facades;
using Assistant.Handlers.DeepLinks;
using Assistant.ViewModel.Documents.Editing;

namespace Assistant.ViewModel.Product.Search
{
    using Product = Assistant.Data.Entities.Assortment.Goods.Product;

    /// <summary>
    /// Модель представления страницы поиска товара сканированием ШК
    /// </summary>
    public class SearchProductsByScanViewModel
        : ChildWithRemovableItemsViewModel<ScanHistoryItemViewModel, ScanHistoryItemViewModel>,
            IViewModel<DocumentType, IList<Product.MutableProductEntity>>
    {
        private readonly MvxInteraction<string> _errorDuringScanningInteraction;

        private readonly IProductsManager _productsManager;
        private readonly IProductsFacade _productsFacade;
        private readonly IDialog _dialog;
        private readonly IApplicationElementsFactory _applicationElementsFactory;
        private readonly IDeviceInfo _deviceInfo;

        private DocumentType _documentType;
        /// <summary>
        /// Caption of the manual entry button. It shows the last entered code and goes back to the
        /// default text when entry is cancelled.
        /// </summary>
        private string _enterCodeManuallyString = Strings.EnterManuallyText;
        private bool _isProductCodeEnteredManually;
        /// <summary>
        /// Read in InitializeAsync; its CanAddToCart flag is passed to each history item.
        /// </summary>
        private ProductDetailsInfo _productDetailsInfo;
        /// <summary>
        /// Pairs each pending code with its placeholder row. It is a list rather than a dictionary,
        /// so the same code scanned twice before the first lookup ends gets two entries, and
        /// removal takes the first entry for that code.
        /// </summary>
        private readonly List<KeyValuePair<string, ScanHistoryItemViewModel>> _tempHistoryItems =
            new List<KeyValuePair<string, ScanHistoryItemViewModel>>();

        /// <summary>
        /// Создать экземпляр <see cref="SearchProductsByScanViewModel"/>
        /// </summary>
        /// <param name="productsManager">Менеджер товаров</param>
        /// <param name="productsFacade">Фасад для работы с товарами</param>
        /// <param name="scanHistoryFacade">Фасад для работы с сохранёнными данными согласно сканированным продуктам</param>
        /// <param name="dialog">Провайдер диалогов</param>
        public SearchProductsByScanViewModel(
            IProductsManager productsManager,
            IProductsFacade productsFacade,
            IScanHistoryFacade scanHistoryFacade,
            IDeviceInfo deviceInfo,
            IDialog dialog,
            IApplicationElementsFactory applicationElementsFactory,
            IOnUiThreadRunner onUiThreadRunner,
            Assistant.Managers.Scanner.IScannerManager scannerManager,
            IDeepLinksHandler deepLinksHandler) : base(scanHistoryFacade)
        {
            _productsManager = productsManager;
            _productsFacade = productsFacade;
            _dialog = dialog;
            _applicationElementsFactory = applicationElementsFactory;
            _deviceInfo = deviceInfo;

            _errorDuringScanningInteraction = new MvxInteraction<string>();

            // The scanner shares the base view model's messenger.
            ScannerViewModel = new ScannerViewModel(deviceInfo, onUiThreadRunner, scannerManager, deepLinksHandler, Messenger);

            EnterCodeManuallyCommand = new SafeAsyncCommand(OnEnterCodeManuallyAsync);
            EnterCodeFromScanCommand = new SafeAsyncCommand<ScanResultEntity>(OnCodeEnteredFromScan);
            // The history command is enabled only while ItemsCollection has items;
            // AddUniqueProductToScanHistory asks for this to be checked again.
            NavigateToScanHistoryCommand = new SafeAsyncCommand(
                NavigateToScanProductsHistoryAsync,
                CanNavigateToScanProductsHistory);
        }

        public TaskCompletionSource<IList<Product.MutableProductEntity>> CloseCompletionSource { get; }
            = new TaskCompletionSource<IList<Product.MutableProductEntity>>();

        /// <summary>
        /// Модель представления сканера
        /// </summary>
        public ScannerViewModel ScannerViewModel { get; }

        /// <summary>
        /// Команда ввода кода из ScannerViewController
        /// </summary>
        public ISafeAsyncCommand<ScanResultEntity> EnterCodeFromScanCommand { get; }

        /// <summary>
        /// Команда запуска ручного ввода
        /// </summary>
        public ISafeAsyncCommand EnterCodeManuallyCommand { get; }

        /// <summary>
        /// Команда перехода в хранилище сохранённых данных согласно сканированным продуктам 
        /// </summary>
        public ISafeAsyncCommand NavigateToScanHistoryCommand { get; }

        public IMvxInteraction<string> ErrorDuringScanningInteraction => _errorDuringScanningInteraction;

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

        /// <summary>
        /// Инициализация модели представления, вызывается один раз перед вызовом <see cref="IMvxViewModel.ViewCreated" />
        /// </summary>
        public void Prepare(DocumentType parameter) => _documentType = parameter;

        protected override Task InitializeAsync()
        {
            _productDetailsInfo = _applicationElementsFactory.GetProductDetailsInfo();
            return base.InitializeAsync();
        }

        /// <summary>
        /// Метод вызывается при завершении навигации по вкладке
        /// </summary>
        public override void ViewDestroy(bool viewFinishing = true)
        {
            if (viewFinishing)
            {
                // Only a source that has not finished is cancelled, so a caller awaiting its Task
                // gets a cancellation when the page goes away instead of waiting on a task that
                // stays pending.
                if (CloseCompletionSource?.Task.IsCanceled == false && CloseCompletionSource?.Task.IsCompleted == false && CloseCompletionSource?.Task.IsFaulted == false)
                {
                    CloseCompletionSource?.TrySetCanceled();
                }
            }

            base.ViewDestroy(viewFinishing);
        }

        protected override Task CloseAsync()
        {
            // Closing this way gives the awaiting navigation an empty product list.
            return NavigationManager.CloseAsync(
                this,
                Enumerable.Empty<Product.MutableProductEntity>().ToList());
        }

        private async Task OnCodeEnteredFromScan(ScanResultEntity scanResult)
        {
            Microsoft.Maui.Devices.Vibration.Vibrate();

            try
            {
                // The raw code is converted before the placeholder is inserted, so an unreadable
                // QR code throws InvalidQrCodeException with no placeholder left to clean up.
                var productCode = _productsManager.GetProductCodeFromScan(scanResult.Code);
                InsertTempHistoryItem(productCode);
                // Lookup failures that ScanProductSafeAsync does not handle itself propagate from
                // here, with the placeholder already removed.
                await ScanProductSafeAsync(productCode);
            }
            catch (InvalidQrCodeException ex)
            {
                ex.Handle();

                await _dialog.ShowAsync(Strings.Ops, Strings.InvalidQrCodeScannedMessageText, "Ок");
            }
        }

        private async Task OnEnterCodeManuallyAsync()
        {
            ScannerViewModel.IsFlashlightTurnedOn = false;

            var enteredCode = await NavigationManager.NavigateAsync<EnterCodeManuallyViewModel, string>();

            // A null or empty result means no code was entered; the caption goes back to the
            // default text and nothing is looked up.
            if (string.IsNullOrEmpty(enteredCode))
            {
                EnterCodeManuallyString = Strings.EnterManuallyText;
            }
            else
            {
                // Получено значение
                EnterCodeManuallyString = enteredCode;
                IsProductCodeEnteredManually = true;
                InsertTempHistoryItem(enteredCode);
                ScanProductSafeAsync(enteredCode);
            }
        }

        private void InsertTempHistoryItem(string productCode)
        {
            var tempScanHistoryItemViewModel = new LoadingScanHistoryItemViewModel(LocalizationFacade, productCode);
            // Placeholders go to index 0, the position where the newest scan appears.
            ItemsCollection.Insert(0, tempScanHistoryItemViewModel);
            _tempHistoryItems.Add(new KeyValuePair<string, ScanHistoryItemViewModel>(productCode, tempScanHistoryItemViewModel));
        }

        private void RemoveTempHistoryItem(string productCode)
        {
            var tempIndex = _tempHistoryItems.FindIndex(item => item.Key == productCode);
            if (tempIndex < 0)
            {
                return;
            }

            // The row is found by reference; if it has already left ItemsCollection, only the
            // tracking entry is dropped.
            var itemIndex = ItemsCollection.IndexOf(_tempHistoryItems[tempIndex].Value);
            if (itemIndex >= 0)
            {
                ItemsCollection.RemoveAt(itemIndex);
            }

            _tempHistoryItems.RemoveAt(tempIndex);
        }

        private async Task ScanProductSafeAsync(string productCode)
        {
            try
            {
                if (_deviceInfo.IsIos())
                {
                    await Task.Delay(750);
                }

                // The result is turned into a history item before the placeholder is dropped; the
                // item is kept only if it passes the price check below.
                HistoryProductEntity historyProductEntity =
                    await _productsFacade.ScanProductAsync(productCode);

                var scanHistoryItemViewModel = new ScanHistoryItemViewModel(
                    LocalizationFacade,
                    historyProductEntity,
                    _productDetailsInfo?.CanAddToCart == true);

                RemoveTempHistoryItem(productCode);

                // Only a positive price adds the product. A price of 0 shows the zero-price
                // dialog, and the product is not kept.
                if (scanHistoryItemViewModel.Price > 0)
                {
                    AddUniqueProductToScanHistory(scanHistoryItemViewModel, historyProductEntity);
                    return;
                }

                await _dialog.ShowAsync(
                    Strings.Ops,
                    Strings.ProductWithZeroPriceText,
                    "Ок");
            }
            catch (ProductNotFoundException)
            {
                RemoveTempHistoryItem(productCode);
                await _dialog.ShowAsync(
                    Strings.Ops,
                    Strings.ProductNotFound,
                    "Ок");
            }
            catch (ProductIsAutException)
            {
                RemoveTempHistoryItem(productCode);
                await _dialog.ShowAsync(
                    Strings.Ops,
                    Strings.ProductScanIsAutWarningText,
                    "Ок");
            }
            catch (Exception)
            {
                // The placeholder is removed before rethrowing, so a failed lookup does not leave
                // a loading row in the list.
                RemoveTempHistoryItem(productCode);
                throw;
            }
        }

        private void AddUniqueProductToScanHistory(ScanHistoryItemViewModel scanHistoryItemViewModel,
            HistoryProductEntity historyProductEntity)
        {
            // A product counts as already scanned when both ProductId and BarCode match. Example:
            // scanning the same product again moves its existing row to index 0, and the newly
            // built item is discarded.
            var alreadyScannedProduct = ItemsCollection.FirstOrDefault(item =>
                item.Entity?.ProductId == historyProductEntity.Product.ProductId &&
                item.Entity?.BarCode == historyProductEntity.Product.BarCode);

            if (alreadyScannedProduct is null)
            {
                ItemsCollection.Insert(0, scanHistoryItemViewModel);
            }
            else
            {
                var alreadyScannedProductIndex = ItemsCollection.IndexOf(alreadyScannedProduct);
                ItemsCollection.Move(alreadyScannedProductIndex, 0);
            }

            // The first stored product is what enables the history command, so its state has to be
            // checked again here.
            NavigateToScanHistoryCommand.RaiseCanExecuteChanged();
        }

        private bool CanNavigateToScanProductsHistory()
        {
            return ItemsCollection.IsNotEmpty;
        }

        private Task NavigateToScanProductsHistoryAsync()
        {
            ScannerViewModel.IsFlashlightTurnedOn = false;

            // The entities of every row, in list order, are passed to the history page.
            return NavigationManager
                .NavigateAsync<ProductsToAddScanHistoryViewModel, IList<HistoryProductEntity>, IList<Product.MutableProductEntity>>(
                    ItemsCollection.Select(item => item.Entity).ToList())
                .ContinueWith((getEntitiesToAddTask) =>
                {
                    var productEntitiesToAdd = getEntitiesToAddTask.Result;

                    // A non-empty returned list closes this page with those products; an empty one
                    // leaves it open for more scanning.
                    if (productEntitiesToAdd.IsNotEmpty())
                    {
                        NavigationManager.CloseAsync(this, productEntitiesToAdd);
                    }
                });
        }
    }
}
