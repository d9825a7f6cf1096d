/*
 * Looks up transport documents from scanned barcodes and offers a switch to manual number entry.
 * The shared base handles scanning, dialogs and deep links, and calls GetDocumentEntityByCode with
 * each raw code. This class limits the catalog search to the transport type and supplies the
 * not-found message. Choosing manual entry turns the scanner's flashlight off before navigating to
 * the manual search page.
 */
using System.Threading.Tasks;
using Assistant.Data.Entities.Documents;
using Assistant.Data.Entities.Documents.Catalog;
using Assistant.Data.Entities.Documents.Sales;
using Assistant.Data.Enums.Catalog;
using Assistant.Handlers.DeepLinks;
using Assistant.Managers;
using Assistant.Managers.Scanner;
using Assistant.Resources;
using Assistant.ViewModel.Abstract.Documents.ContextActions;
using Assistant.ViewModel.Abstract.Documents.Search;
using Assistant.ViewModel.Documents.ContextActions;
using Assistant.ViewModel.TransportDocuments.Preview;
using RENRILIO.Commands;
using RENRILIO.Dialog;
using RENRILIO.DeviceServices.Managers;
using RENRILIO.Platform;

namespace Assistant.ViewModel.TransportDocuments.Search;

public class TransportDocumentsSearchByScanViewModel
    : BaseDocumentSearchByScanViewModel<
        TransportDocumentDetailsViewModel, 
        DocumentItemEntity<ActionType>, 
        IBaseDocumentEntity,
        ActionType>
{
    private readonly IDocumentsCatalogManager _documentsCatalogManager;

    public TransportDocumentsSearchByScanViewModel(
        IDocumentsCatalogManager documentsCatalogManager,
        IDeviceInfo deviceInfo,
        IDialog dialog,
        IOnUiThreadRunner onUiThreadRunner,
        IScannerManager scannerManager,
        IDeepLinksHandler deepLinksHandler)
        : base(deviceInfo, dialog, onUiThreadRunner, scannerManager, deepLinksHandler)
    {
        _documentsCatalogManager = documentsCatalogManager;

        EnterNumberManuallyCommand = new SafeAsyncCommand(OnNumberEnteredManuallyAsync);
    }

    public override string ErrorMessage => Strings.DocumentSearchByScanNotFound;

    /// <summary>
    /// The raw barcode is passed unchanged, and the search is restricted to DocumentType.Transport.
    /// </summary>
    protected override async Task<DocumentItemEntity<ActionType>?> GetDocumentEntityByCode(string rawCode) => 
        await _documentsCatalogManager.SearchDocumentByBarcodeAsync(rawCode, DocumentType.Transport);

    private async Task OnNumberEnteredManuallyAsync()
    {
        // Switched off first so the flashlight does not stay lit while the manual search page is
        // shown.
        ScannerViewModel.IsFlashlightTurnedOn = false;
        await NavigationManager.NavigateAsync<TransportDocumentsSearchManuallyViewModel>();
    }
}
