/*
 * Drives the scan-based search screen for sale documents. The base class works with the scanner
 * and calls GetDocumentEntityByCode with each raw code. This class looks that code up in the
 * documents catalog, limited to the sale type, and supplies the not-found text through
 * ErrorMessage. A separate command lets the user give up scanning: it switches the flashlight off
 * and opens the manual search screen.
 */
using System;
using System.Threading.Tasks;
using Assistant.Data.Entities.Documents;
using Assistant.Data.Entities.Documents.Catalog;
using Assistant.Data.Enums.Catalog;
using Assistant.Handlers.DeepLinks;
using Assistant.Managers;
using Assistant.Managers.Scanner;
using Assistant.ViewModel.Abstract.Documents.Search;
using Assistant.ViewModel.Documents.ContextActions;
using Assistant.ViewModel.Documents.Preview;
using RENRILIO.Commands;
using RENRILIO.DeviceServices.Managers;
using RENRILIO.Dialog;
using RENRILIO.Platform;

namespace Assistant.ViewModel.Documents.Search
{
    public class TradeDocumentsSearchByScanViewModel : BaseDocumentSearchByScanViewModel<TradeDocumentDetailsViewModel, DocumentItemEntity<ActionType>, IBaseDocumentEntity, ActionType>
    {
        /// <summary>
        /// Catalog lookups go through this manager; the base constructor is not given it.
        /// </summary>
        private readonly IDocumentsCatalogManager _documentsCatalogManager;

        public TradeDocumentsSearchByScanViewModel(
            IDocumentsCatalogManager documentsCatalogManager,
            IDeviceInfo deviceInfo,
            IDialog dialog,
            IOnUiThreadRunner onUiThreadRunner,
            IScannerManager scannerManager,
            IDeepLinksHandler deepLinksHandler) : base(deviceInfo, dialog, onUiThreadRunner, scannerManager, deepLinksHandler)
        {
            _documentsCatalogManager = documentsCatalogManager;
            // The manual-entry command is wired here because the base only receives the scanner,
            // dialog and device services.
            EnterNumberManuallyCommand = new SafeAsyncCommand(OnNumberEnteredManuallyAsync);
        }

        public override string ErrorMessage => Resources.Strings.DocumentSearchByScanNotFound;

        protected override async Task<DocumentItemEntity<ActionType>> GetDocumentEntityByCode(string rawCode)
        {
            // The document type is fixed to Sale, so every code is looked up only among sale
            // documents.
            return await _documentsCatalogManager.SearchDocumentByBarcodeAsync(rawCode, DocumentType.Sale);
        }

        private async Task OnNumberEnteredManuallyAsync()
        {
            // The flashlight is switched off before navigating, so the light is not left on while
            // the manual entry screen is shown.
            ScannerViewModel.IsFlashlightTurnedOn = false;
            await NavigationManager.NavigateAsync<TradeDocumentsSearchManuallyViewModel>();
        }
    }
}
