/*
 * A section row with no title that carries a note text and a flag that marks it as critical.
 */
using RENRILIO.Localization.Facades;

namespace Assistant.ViewModel.OnlineOrders.Preview.Items
{
    public class NoteItemViewModel : SectionItemViewModel
    {
        /// <summary>
        /// The title is always the empty string. The order info view model passes the document
        /// description here with isCritical set to true.
        /// </summary>
        public NoteItemViewModel(string note, bool isCritical, ILocalizationFacade localizationFacade) :
            base(string.Empty, localizationFacade)
        {
            Note = note;
            IsCritical = isCritical;
        }

        public string Note { get; }

        public bool IsCritical { get; }
    }
}
