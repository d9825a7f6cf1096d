/*
 * One barcode row in the order info. It keeps the raw barcode, a formatted title, and two commands
 * that hand the barcode or the title to delegates from the caller.
 */
using System;
using System.Threading.Tasks;
using Assistant.Extensions;
using RENRILIO.Commands;
using RENRILIO.Extensions;
using RENRILIO.Localization.Facades;
using RENRILIO.Localization.ViewModels;

namespace Assistant.ViewModel.OnlineOrders.Preview.Items
{
    public class OnlineDocumentBarcodeItemViewModel : MvxLocalizableItemViewModel
    {
        public OnlineDocumentBarcodeItemViewModel(string barcode, string barcodeTitle, Func<string, Task> showBarcode, Func<string, Task> copyBarcodeTitle,
            ILocalizationFacade localizationFacade) : base(localizationFacade)
        {
            Barcode = barcode;
            // The displayed title is formatted, but the copy command below gets the unformatted
            // barcodeTitle.
            BarcodeTitle = barcodeTitle.GetDocumentFormattedTitle(true);

            // The lambda uses the constructor argument, so the delegate always gets the barcode
            // given at creation.
            ShowBarcodeCommand = new SafeAsyncCommand(() => showBarcode(barcode));
            CopyBarcodeTitleCommand = new SafeAsyncCommand(() => copyBarcodeTitle(barcodeTitle));
        }

        public ISafeAsyncCommand ShowBarcodeCommand { get; }

        public ISafeAsyncCommand CopyBarcodeTitleCommand { get; }

        public string Barcode { get; }

        public string BarcodeTitle { get; }

        /// <summary>
        /// False for the provision entry, which the order info view model creates with a null
        /// barcode.
        /// </summary>
        public bool IsBarcodeAvailable => Barcode.NotNullNorEmpty();
    }
}
