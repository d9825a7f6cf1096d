/*
 * Groups the barcode rows of a document under one title.
 */
using Assistant.Collections;
using RENRILIO.Localization.Facades;

namespace Assistant.ViewModel.OnlineOrders.Preview.Items
{
    public class OnlineDocumentBarcodesItemViewModel : SectionItemViewModel
    {
        /// <summary>
        /// The collection passed in is shared with the caller and may be empty.
        /// </summary>
        public OnlineDocumentBarcodesItemViewModel(string barcodeTitle, SafeObservableCollection<OnlineDocumentBarcodeItemViewModel> barcodes,
            ILocalizationFacade localizationFacade) : base(barcodeTitle, localizationFacade)
        {
            Barcodes = barcodes;
        }

        public SafeObservableCollection<OnlineDocumentBarcodeItemViewModel> Barcodes { get; }

        /// <summary>
        /// True for both zero and one barcode, so an empty group counts as single.
        /// </summary>
        public bool IsSingleBarcode => Barcodes.Count <= 1;
    }
}
