/*
 * Shows the delivery section as an expandable item. It picks a service-type label from the
 * category's delivery kind and lists address, lift and date/type sub-items that all read the same
 * CategoryEntity. Editing opens the shared edit screen and then runs the update command with true,
 * where the customer and payment items pass false.
 */
using Assistant.Extensions;
using Assistant.Resources;
using Assistant.Collections;
using Assistant.Data.Entities.Documents.Services.Metadata;
using Assistant.Data.Enums.Services;
using Assistant.EventArgs.Services;
using RENRILIO.Commands;
using RENRILIO.Localization.Facades;
using RENRILIO.MVVM.Navigation.Managers;
using System.Collections.Generic;
using System.Threading.Tasks;
using Assistant.ViewModel.TransportDocuments.Editing;
using RENRILIO.ViewModel;

namespace Assistant.ViewModel.TransportDocuments.Preview.Items
{
    public class DeliveryInfoItemViewModel : BaseTransportDocumentsExpandableItemViewModel
    {
        private readonly INavigationManager _navigationManager;
        private readonly CategoryEntity _categoryEntity;
        private readonly ISafeAsyncCommand<bool> _updateCommand;

        public DeliveryInfoItemViewModel(CategoryEntity categoryEntity,
            INavigationManager navigationManager,
            ILocalizationFacade localizationFacade,
            ISafeAsyncCommand<bool> updateCommand,
            bool isExpanded = false,
            bool isEditingAllowed = false)
            : base(localizationFacade, isExpanded, isEditingAllowed)
        {
            _navigationManager = navigationManager;
            _categoryEntity = categoryEntity;
            _updateCommand = updateCommand;

            // The label is chosen once at construction. DeliveryKind.DeliveryAndLifting gives the
            // delivery-and-lift text, and every other kind gives the plain delivery text.
            var deliveryKind = _categoryEntity.Sections.GetDeliveryKind();
            ServiceType = deliveryKind == DeliveryKind.DeliveryAndLifting
                ? Strings.TransportDocumentsDeliveryAndLift
                : Strings.TransportDocumentsDelivery;

            // The list order sets the display order: address, then lift, then date and type.
            // Because all three share _categoryEntity, they see the same property values.
            var deliveryItemsList = new List<MvxItemViewModel>
            {
                new AddressItemViewModel(_categoryEntity, localizationFacade),
                new LiftItemViewModel(_categoryEntity, localizationFacade),
                new DeliveryDateTypeItemViewModel(_categoryEntity, localizationFacade)
            };

            DeliveryItems = new SafeObservableCollection<MvxItemViewModel>(deliveryItemsList);
        }

        /// <summary>
        /// Тип услуги
        /// </summary>
        public string ServiceType { get; }

        /// <summary>
        /// Название раздела секции
        /// </summary>
        public override string PropertyName => Assistant.Resources.Strings.TransportDocumentsDeliverySectionTitle;

        /// <summary>
        /// Список компонентов доставки
        /// </summary>
        public SafeObservableCollection<MvxItemViewModel> DeliveryItems { get; }

        /// <summary>
        /// Обработка действия по команде на редактирование
        /// </summary>
        public override async Task OnEditAsync()
        {
            var args = new ServicesEditEventArgs(_categoryEntity, customerAgentSection: null);
            await _navigationManager.NavigateAsync<TransportDocumentEditInfoViewModel, ServicesEditEventArgs, object>(args);
            // This is the only section item that passes true to the update command.
            await _updateCommand.ExecuteAsync(true);
        }
    }
}
