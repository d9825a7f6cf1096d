/*
 * Carries a category to edit and the customer-agent section, plus a flag for saving while
 * unfilled.
 */
using Assistant.Data.Entities.Documents.Services.Metadata;
using Assistant.ViewModel.TransportDocuments.Creating.Items;

namespace Assistant.EventArgs.Services
{
    public class ServicesEditEventArgs
    {
        /// <summary>
        /// Callers that omit isUnfilledSavingAllowed leave IsUnfilledSavingAllowed false.
        /// </summary>
        public ServicesEditEventArgs(
            CategoryEntity categoryEntity,
            CustomerAgentSectionViewModel customerAgentSection,
            bool isUnfilledSavingAllowed = false)
        {
            CategoryEntity = categoryEntity;
            CustomerAgentSection = customerAgentSection;
            IsUnfilledSavingAllowed = isUnfilledSavingAllowed;
        }

        public CategoryEntity CategoryEntity { get; }

        public CustomerAgentSectionViewModel CustomerAgentSection { get; }

        public bool IsUnfilledSavingAllowed { get; }
    }
}
