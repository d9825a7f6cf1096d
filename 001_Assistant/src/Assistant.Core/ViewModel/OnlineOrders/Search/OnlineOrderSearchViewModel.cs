/*
 * Looks up an online order from a raw scanned code. The base search view model receives the
 * device, dialog, UI-thread, scanner and deep-link services, and this subclass plugs in the lookup
 * call and the not-found text.
 */
using System.Threading.Tasks;
using Assistant.Data.Entities.Documents.Online;
using Assistant.Data.Entities.Documents.Online.Details;
using Assistant.Data.Enums.OnlineOrders;
using Assistant.Handlers.DeepLinks;
using Assistant.Managers.OnlineOrders;
using Assistant.Managers.Scanner;
using Assistant.Resources;
using Assistant.ViewModel.Abstract.Documents.Search;
using Assistant.ViewModel.OnlineOrders.Preview;
using RENRILIO.DeviceServices.Managers;
using RENRILIO.Dialog;
using RENRILIO.Platform;

namespace Assistant.ViewModel.OnlineOrders.Search
{
    public class OnlineOrderSearchViewModel : BaseDocumentSearchByScanViewModel<OnlineOrderDocumentDetailsViewModel,
        OnlineOrderItemEntity, OnlineOrderDetailsEntity, OnlineOrderRequestQuickActions>
    {
        /// <summary>
        /// This is the only service this subclass keeps itself; the constructor hands every other
        /// service to the base.
        /// </summary>
        private readonly IOnlineOrdersManager _onlineOrdersManager;

        public OnlineOrderSearchViewModel(IOnlineOrdersManager onlineOrdersManager, IDeviceInfo deviceInfo,
            IDialog dialog, IOnUiThreadRunner onUiThreadRunner, IScannerManager scannerManager,
            IDeepLinksHandler deepLinksHandler) : base(deviceInfo, dialog, onUiThreadRunner,
            scannerManager, deepLinksHandler) =>
            _onlineOrdersManager = onlineOrdersManager;

        public override string ErrorMessage => Strings.OnlineDocumentNotFound;

        /// <summary>
        /// Passes the raw code to the manager's barcode search unchanged and returns the manager's
        /// result as is.
        /// </summary>
        protected override async Task<OnlineOrderItemEntity> GetDocumentEntityByCode(string rawCode) =>
            await _onlineOrdersManager.SearchDocumentByBarcodeAsync(rawCode);
    }
}
