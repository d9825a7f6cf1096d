/*
 * Navigation parameter that holds a phone and the selected transport documents for a
 * pre-calculation screen.
 */
using System.Collections.Generic;
using Assistant.Extensions;
using Assistant.ViewModel.TransportDocuments.Creating.Items;

namespace Assistant.NavigationArgs
{
    public class TransportDocumentsPreCalcNavigationArgs
    {
        public TransportDocumentsPreCalcNavigationArgs(string phone = null, List<TransportDocumentsSelectableItemViewModel> documents = null)
        {
            // A non-null phone is normalized through ToValidatedPhoneNumber; a null phone stays
            // null and the call is skipped.
            Phone = phone?.ToValidatedPhoneNumber();
            Documents = documents;
        }

        public string Phone { get; }
        public List<TransportDocumentsSelectableItemViewModel> Documents { get; }
    }
}
