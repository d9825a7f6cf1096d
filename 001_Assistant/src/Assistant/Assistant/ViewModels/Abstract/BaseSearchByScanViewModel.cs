/*
 * Abstract base for pages that look something up by scanning. It builds a ScannerViewModel from
 * the injected device, UI-thread, scanner and deep-link services and from Messenger. Each scanned
 * ScanResultEntity goes through EnterNumberFromScanCommand into the subclass's
 * OnNumberEnteredFromScanAsync. Subclasses supply the error text, may override the title and may
 * assign EnterNumberManuallyCommand. The non-generic variant fixes the page result type to bool.
 */
using System.Threading.Tasks;
using Assistant.Data.Entities.Scanner;
using Assistant.Handlers.DeepLinks;
using Assistant.Managers.Scanner;
using Assistant.Resources;
using Assistant.ViewModel.Scan;
using RENRILIO.Commands;
using RENRILIO.DeviceServices.Managers;
using RENRILIO.Dialog;
using RENRILIO.Platform;
using RENRILIO.ViewModel;

namespace Assistant.ViewModel.Abstract
{
    public abstract class BaseSearchByScanViewModel<TResult> : PageViewModelWithResult<TResult>
    {
        protected readonly IDialog Dialog;

        protected BaseSearchByScanViewModel(
            IDeviceInfo deviceInfo,
            IDialog dialog,
            IOnUiThreadRunner onUiThreadRunner,
            IScannerManager scannerManager,
            IDeepLinksHandler deepLinksHandler
        )
        {
            Dialog = dialog;

            ScannerViewModel = new ScannerViewModel(deviceInfo, onUiThreadRunner, scannerManager, deepLinksHandler, Messenger);
            // The command is bound to an abstract method, which is resolved virtually when the
            // command runs, so the subclass override handles scans.
            EnterNumberFromScanCommand = new SafeAsyncCommand<ScanResultEntity>(OnNumberEnteredFromScanAsync);
        }

        public abstract string ErrorMessage { get; }

        public virtual string Title { get; } = Strings.ScanDocumentTitle;

        public ScannerViewModel ScannerViewModel { get; }

        public ISafeAsyncCommand<ScanResultEntity> EnterNumberFromScanCommand { get; }
        /// <summary>
        /// This stays null unless a subclass assigns it, and HasManualInput reads that.
        /// </summary>
        public ISafeAsyncCommand EnterNumberManuallyCommand { get; protected set; }

        /// <summary>
        /// This is true only after a subclass has assigned EnterNumberManuallyCommand.
        /// </summary>
        public bool HasManualInput => EnterNumberManuallyCommand != null;

        protected abstract Task OnNumberEnteredFromScanAsync(ScanResultEntity code);
    }

    /// <summary>
    /// Use this for scan pages whose only result is a bool.
    /// </summary>
    public abstract class BaseSearchByScanViewModel : BaseSearchByScanViewModel<bool>
    {
        protected BaseSearchByScanViewModel(
            IDeviceInfo deviceInfo,
            IDialog dialog,
            IOnUiThreadRunner onUiThreadRunner,
            IScannerManager scannerManager,
            IDeepLinksHandler deepLinksHandler
        ) : base(deviceInfo, dialog, onUiThreadRunner, scannerManager, deepLinksHandler)
        {
        }
    }
}
