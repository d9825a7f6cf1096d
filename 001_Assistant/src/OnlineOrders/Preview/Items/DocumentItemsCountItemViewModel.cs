/*
 * A section row that pairs a title with a count of items in the document.
 */
using RENRILIO.Localization.Facades;

namespace Assistant.ViewModel.OnlineOrders.Preview.Items
{
    public class DocumentItemsCountItemViewModel : SectionItemViewModel
    {
        /// <summary>
        /// The order info view model passes the size of the document's Items list as the count.
        /// </summary>
        public DocumentItemsCountItemViewModel(string title, int itemsCount, ILocalizationFacade localizationFacade) :
            base(title, localizationFacade)
        {
            ItemsCount = itemsCount;
        }

        public int ItemsCount { get; }
    }
}
