/*
 * Shows a filled payment section as two summary strings built on each read from values selected in
 * the category entity. Any missing part becomes "-". EditAsync re-raises all properties after the
 * base edit completes.
 */
using System.Threading;
using System.Threading.Tasks;
using Assistant.Data.Enums.Services;
using Assistant.Extensions;
using RENRILIO.Commands;
using RENRILIO.Localization.Facades;
using RENRILIO.MVVM.Navigation.Managers;

namespace Assistant.ViewModel.TransportDocuments.Creating.Items.FilledSections
{
    public class FilledPaymentCategoryItemViewModel : TransportDocumentCategoryItemViewModel
    {
        public FilledPaymentCategoryItemViewModel(
            ILocalizationFacade localizationFacade,
            INavigationManager navigationManager,
            TransportDocumentCategoryItemViewModel section,
            ISafeCommand<TransportDocumentCategoryItemViewModel> propertyChangedCommand)
            : base(localizationFacade, navigationManager, section.CategoryEntity, propertyChangedCommand,
                section.CustomerAgentSection)
        {
        }

        public string PaymentMethod => GetPaymentMethod();

        public string PaymentType => GetPaymentType();

        public override bool IsFilled => true;

        protected override async Task EditAsync(CancellationToken cancellationToken)
        {
            await base.EditAsync(cancellationToken);
            await RaiseAllPropertiesChanged();
        }

        private string GetPaymentMethod()
        {
            // PaymentMethod reads "servicePaymentTypeId" and "Payment", while PaymentType reads
            // "PaymentTypeId" and "servicePaymentMethodId"; the keys are case-sensitive strings as
            // written.
            var paymentTypeProperty = CategoryEntity
                .GetProperty("servicePaymentTypeId")
                .GetSelectedValueFromPropertyValues();
            var payment = CategoryEntity.GetProperty("Payment");

            // Payment's Value is shown through its ToString; with nothing selected and no payment,
            // the result is "- - -".
            return $"{paymentTypeProperty?.Name ?? "-"} - {payment?.Value ?? "-"}";
        }

        private string GetPaymentType()
        {
            var paymentTypeProperty = CategoryEntity.GetProperty("PaymentTypeId")
                .GetSelectedValueFromPropertyValues();
            var paymentMethodProperty = CategoryEntity
                .GetProperty("servicePaymentMethodId")
                .GetSelectedValueFromPropertyValues();

            // For example, if only a type named "Cash" is selected, the result is "Cash, -".
            return $"{paymentTypeProperty?.Name ?? "-"}, {paymentMethodProperty?.Name ?? "-"}";
        }
    }
}
