/*
 * Shows one person row (orderer or receiver) with a name and two phones. When an AgentEntity is
 * supplied, the name and phones come from it. Otherwise they come from named category properties,
 * and the receiver row uses the customer's phones when the customer-and-receiver data match flag
 * is true.
 */
using Assistant.Extensions;
using Assistant.Resources;
using Assistant.Data.Entities.Documents.Sales;
using Assistant.Data.Entities.Documents.Services.Metadata;
using Assistant.Data.Enums.Services;
using RENRILIO.Localization.Facades;
using RENRILIO.Localization.ViewModels;

namespace Assistant.ViewModel.TransportDocuments.Preview.Items
{
    public class PersonItemViewModel : MvxLocalizableItemViewModel
    {
        private readonly CategoryEntity _entity;
        private readonly AgentEntity _agentEntity;
        private readonly bool _isReceiver;

        public PersonItemViewModel(string sectionTitle,
            CategoryEntity categoryEntity,
            ILocalizationFacade localizationFacade,
            AgentEntity agentEntity,
            bool isReceiver)
            : base(localizationFacade)
        {
            _entity = categoryEntity;
            _isReceiver = isReceiver;
            _agentEntity = agentEntity;
            SectionTitle = sectionTitle;
        }

        /// <summary>
        /// Название секции
        /// </summary>
        public string SectionTitle { get; }

        /// <summary>
        /// ФИО персоны
        /// </summary>
        public string PersonName => _agentEntity?.Title ?? (_isReceiver ? _entity.GetReceiverName() : _entity.GetCustomerName());

        /// <summary>
        /// Телефон 1
        /// </summary>
        public string PersonPhone1 => GetPhone1().ValueOfDefault();

        /// <summary>
        /// Телефон 2
        /// </summary>
        public string PersonPhone2 => GetPhone2().ValueOfDefault();

        /// <summary>
        /// With an agent present, the phone always comes from the agent, even when its Title was
        /// null and PersonName fell back to the category data.
        /// </summary>
        private string GetPhone1()
        {
            if (_agentEntity != null)
            {
                return GetAgentPhone(0);
            }

            // The customer's number is used for the orderer row, and for the receiver row when the
            // data match flag is a boxed true. In every other case the receiver's own number is
            // used.
            return !_isReceiver || _entity.GetProperty("customerAndReceiverDataMatch", ServicesScope.Calc)?.Value is true
                ? _entity.GetProperty("CustomerPhoneNumberFirst", ServicesScope.Calc)?.Value?.ToString()
                : _entity.GetProperty("ReceiverPhoneNumberFirst", ServicesScope.Calc)?.Value?.ToString();
        }

        private string GetPhone2()
        {
            if (_agentEntity != null)
            {
                return GetAgentPhone(1);
            }

            return !_isReceiver || _entity.GetProperty("customerAndReceiverDataMatch", ServicesScope.Calc)?.Value is true
                ? _entity.GetProperty("CustomerPhoneNumberSecond", ServicesScope.Calc)?.Value?.ToString()
                : _entity.GetProperty("ReceiverPhoneNumberSecond", ServicesScope.Calc)?.Value?.ToString();
        }

        /// <summary>
        /// Returns null when there is no phone array or it is too short. For example, a one-element
        /// Phones array gives a value for index 0 and null for index 1, and that null then goes
        /// through ValueOfDefault in PersonPhone2.
        /// </summary>
        private string GetAgentPhone(int index)
        {
            var phones = _agentEntity?.Phones;
            return phones != null && index < phones.Length ? phones[index] : null;
        }
    }
}
