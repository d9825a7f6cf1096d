/*
 * Shows the customer section of a transport document as an expandable item with two person rows.
 * The ordering customer can come from an AgentEntity, while the receiver always comes from the
 * category data. Editing opens the shared edit screen with the category entity and then runs the
 * caller's update command with false.
 */
using Assistant.Data.Entities.Documents.Sales;
using Assistant.Collections;
using Assistant.Data.Entities.Documents.Services.Metadata;
using Assistant.EventArgs.Services;
using RENRILIO.Commands;
using RENRILIO.Localization.Facades;
using RENRILIO.MVVM.Navigation.Managers;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Assistant.ViewModel.TransportDocuments.Editing;

namespace Assistant.ViewModel.TransportDocuments.Preview.Items
{
    public class CustomerInfoItemViewModel : BaseTransportDocumentsExpandableItemViewModel
    {
        private readonly INavigationManager _navigationManager;
        private readonly CategoryEntity _categoryEntity;
        private readonly ISafeAsyncCommand<bool> _updateAction;

        public CustomerInfoItemViewModel(INavigationManager navigationManager,
            CategoryEntity categoryEntity,
            ILocalizationFacade localizationFacade,
            ISafeAsyncCommand<bool> updateCommand,
            AgentEntity agentEntity,
            bool isExpanded = false,
            bool isEditingAllowed = false)
            : base(localizationFacade, isExpanded, isEditingAllowed)
        {
            _navigationManager = navigationManager;
            _categoryEntity = categoryEntity;
            _updateAction = updateCommand;

            // The orderer row gets agentEntity and isReceiver false. The receiver row gets a null
            // agent and isReceiver true, so PersonItemViewModel reads the receiver's name and
            // phones only from the category properties (or the customer's phones when the data
            // match flag is set).
            var personItemsList = new List<PersonItemViewModel>
            {
                new PersonItemViewModel(Resources.Strings.ClientOrderer, _categoryEntity, localizationFacade, agentEntity, false),
                new PersonItemViewModel(Resources.Strings.ClientReciever, _categoryEntity, localizationFacade, null, true)
            };

            PersonItems = new SafeObservableCollection<PersonItemViewModel>(personItemsList);
        }

        public SafeObservableCollection<PersonItemViewModel> PersonItems { get; }

        /// <summary>
        /// Название раздела секции
        /// </summary>
        public override string PropertyName => Assistant.Resources.Strings.TransportDocumentsCustomerSectionTitle;

        /// <summary>
        /// Обработка действия по команде на редактирование
        /// </summary>
        public override async Task OnEditAsync()
        {
            // customerAgentSection is passed as null, the same as in the delivery and payment
            // items.
            var args = new ServicesEditEventArgs(_categoryEntity, customerAgentSection: null);
            await _navigationManager.NavigateAsync<TransportDocumentEditInfoViewModel, ServicesEditEventArgs, object>(args);
            // Runs only after the navigation task finishes. The customer and payment items pass
            // false here, and DeliveryInfoItemViewModel passes true.
            await _updateAction.ExecuteAsync(false);
        }
    }
}
