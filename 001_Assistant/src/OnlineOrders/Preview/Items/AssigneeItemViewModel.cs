/*
 * Holds the data for one assignee row in an order's info sections: a title, the assignee's display
 * name and the document status. It adds the name and the status to the title that the section base
 * class already stores.
 */
using Assistant.Data.Enums.OnlineDocuments;
using RENRILIO.Localization.Facades;

namespace Assistant.ViewModel.OnlineOrders.Preview.Items
{
    public class AssigneeItemViewModel : SectionItemViewModel
    {
        /// <summary>
        /// The order info view model passes the status description as the title and the person's
        /// ToString() result as the name.
        /// </summary>
        public AssigneeItemViewModel(string title, string assigneeName, OnlineOrderDocumentStatus documentStatus, ILocalizationFacade localizationFacade) : base(title,
            localizationFacade)
        {
            AssigneeName = assigneeName;
            DocumentStatus = documentStatus;
        }

        public string AssigneeName { get; }

        public OnlineOrderDocumentStatus DocumentStatus { get; }
    }
}
