/*
 * Presents a filled customer section of a transport document as display strings read from the
 * category entity and the customer-agent section, both passed to the base from the wrapped
 * section. No getter has a backing field, so each value is recomputed on every read. When an agent
 * id is present, the customer name and phones come from the agent section; otherwise they come
 * from the entity. After the base edit flow, EditAsync re-raises every property so bindings read
 * the new values.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Assistant.Data.Enums.Services;
using Assistant.Extensions;
using RENRILIO.Commands;
using RENRILIO.Localization.Facades;
using RENRILIO.MVVM.Navigation.Managers;

namespace Assistant.ViewModel.TransportDocuments.Creating.Items.FilledSections
{
    public class FilledCustomerCategoryItemViewModel : TransportDocumentCategoryItemViewModel
    {
        public FilledCustomerCategoryItemViewModel(
            ILocalizationFacade localizationFacade,
            INavigationManager navigationManager,
            TransportDocumentCategoryItemViewModel section,
            ISafeCommand<TransportDocumentCategoryItemViewModel> propertyChangedCommand)
            : base(localizationFacade, navigationManager, section.CategoryEntity, propertyChangedCommand,
                section.CustomerAgentSection)
        {
        }

        public string ClientTypeStringPresentation => CustomerAgentSection.ClientTypeStringPresentation;

        public string ClientNameStringPresentation => GetCustomerName();

        public string AgentEdrpou => CustomerAgentSection.AgentEdrpou;

        public string AgentInn => CustomerAgentSection.AgentInn;

        public string ClientPhones => GetCustomerPhones();

        public string RecipientNameStringPresentation => CategoryEntity.GetReceiverName();

        public string RecipientPhones => CategoryEntity.GetRecipientPhones();

        public bool IsAgent => GetIsAgent();

        public override bool IsFilled => true;

        /// <summary>
        /// The four Is...Filled flags treat whitespace-only text as empty, so a name of "  " counts
        /// as not filled.
        /// </summary>
        public bool IsCustomerNameFilled => !string.IsNullOrWhiteSpace(ClientNameStringPresentation);

        public bool IsCustomerPhoneFilled => !string.IsNullOrWhiteSpace(ClientPhones);

        public bool IsRecipientNameFilled => !string.IsNullOrWhiteSpace(RecipientNameStringPresentation);

        public bool IsRecipientPhoneFilled => !string.IsNullOrWhiteSpace(RecipientPhones);

        protected override async Task EditAsync(CancellationToken cancellationToken)
        {
            await base.EditAsync(cancellationToken);
            // Re-raising is the only way the views see new text after an edit, because the getters
            // hold no cached state.
            await RaiseAllPropertiesChanged();
        }

        /// <summary>
        /// A customer counts as an agent when the "agentId" property exists and its value's string
        /// form is non-blank; a value of 0 becomes "0" and still counts as an agent.
        /// </summary>
        private bool GetIsAgent()
        {
            var agentProperty = CategoryEntity.GetProperty("agentId");

            if (agentProperty != null
                && agentProperty.Value is not null
                && !string.IsNullOrWhiteSpace(agentProperty.Value.ToString()))
            {
                return true;
            }

            return false;
        }

        private string GetCustomerName()
        {
            if (IsAgent)
            {
                // An agent with no Agent object shows "-", which makes IsCustomerNameFilled true.
                return CustomerAgentSection.Agent?.Title ?? "-";
            }

            return CategoryEntity.GetCustomerName();
        }

        private string GetCustomerPhones()
        {
            if (IsAgent)
            {
                return CustomerAgentSection.ClientPhones;
            }

            return CategoryEntity.GetCustomerPhones();
        }
    }
}
