/*
 * Shows the payment section as an expandable item that is always collapsed at start. The
 * paid/not-paid text comes from the ServicesPaymentInfoEntity. The payment type, method and kind
 * are the Names of selected values of three different category properties. Editing opens the
 * shared edit screen with the category entity, not the payment entity, and then runs the update
 * command with false.
 */
using Assistant.Extensions;
using Assistant.Resources;
using Assistant.Data.Entities.Documents.Services;
using Assistant.Data.Entities.Documents.Services.Metadata;
using Assistant.Data.Enums.Services;
using Assistant.EventArgs.Services;
using RENRILIO.Commands;
using RENRILIO.Localization.Facades;
using RENRILIO.MVVM.Navigation.Managers;
using System.Threading.Tasks;
using Assistant.ViewModel.TransportDocuments.Editing;

namespace Assistant.ViewModel.TransportDocuments.Preview.Items
{
    public class PaymentInfoItemViewModel : BaseTransportDocumentsExpandableItemViewModel
    {
        private readonly INavigationManager _navigationManager;
        /// <summary>
        /// Used only for IsPaid; every other payment text comes from _categoryEntity.
        /// </summary>
        private readonly ServicesPaymentInfoEntity _entity;
        private readonly CategoryEntity _categoryEntity;
        private readonly ISafeAsyncCommand<bool> _updateCommand;

        /// <summary>
        /// Unlike the customer and delivery items, this one takes no isExpanded argument and always
        /// passes false to the base.
        /// </summary>
        public PaymentInfoItemViewModel(INavigationManager navigationManager,
            ServicesPaymentInfoEntity entity,
            CategoryEntity categoryEntity,
            ILocalizationFacade localizationFacade,
            ISafeAsyncCommand<bool> updateCommand,
            bool isEditingAllowed = false)
            : base(localizationFacade, isExpanded: false, isEditingAllowed: isEditingAllowed)
        {
            _navigationManager = navigationManager;
            _entity = entity;
            _categoryEntity = categoryEntity;
            _updateCommand = updateCommand;
        }

        /// <summary>
        /// Тип платежа
        /// </summary>
        public string TypeStringPresentation => (_categoryEntity.GetProperty("servicePaymentTypeId", ServicesScope.Calc)?.GetSelectedValueFromPropertyValues()?.Name).ValueOfDefault();

        /// <summary>
        /// Оплачено?
        /// </summary>
        public string IsPaidStringPresentation => _entity.IsPaid ? Strings.PaidText : Strings.NotPaidText;

        /// <summary>
        /// Способ оплаты
        /// </summary>
        public string PaymentMethodTypeStringPresentation => (_categoryEntity.GetProperty("servicePaymentMethodId", ServicesScope.Calc)?.GetSelectedValueFromPropertyValues()?.Name).ValueOfDefault();

        /// <summary>
        /// Вид оплаты
        /// </summary>
        public string PaymentTypeStringPresentation => (_categoryEntity.GetProperty("PaymentTypeId", ServicesScope.Calc)?.GetSelectedValueFromPropertyValues()?.Name).ValueOfDefault();

        /// <summary>
        /// Название раздела секции
        /// </summary>
        public override string PropertyName => Assistant.Resources.Strings.TransportDocumentsPaymentSectionTitle;

        /// <summary>
        /// Обработка действия по команде на редактирование
        /// </summary>
        public override async Task OnEditAsync()
        {
            // The edit screen gets the category entity, so the payment values shown after the
            // update come from the same properties read below.
            var args = new ServicesEditEventArgs(_categoryEntity, customerAgentSection: null);
            await _navigationManager.NavigateAsync<TransportDocumentEditInfoViewModel, ServicesEditEventArgs, object>(args);
            // Runs after the edit navigation task finishes and passes false, as
            // CustomerInfoItemViewModel does.
            await _updateCommand.ExecuteAsync(false);
        }
    }
}
