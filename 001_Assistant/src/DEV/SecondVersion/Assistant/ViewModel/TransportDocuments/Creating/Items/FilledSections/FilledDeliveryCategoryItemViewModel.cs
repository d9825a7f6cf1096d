/*
 * Builds the display text for a filled delivery section: the delivery type, the address, the lift
 * details and the delivery date and time, all read from named properties of the category entity.
 * The address and lift getters also set IsAddressFilled, HasLift and IsLiftFilled and raise
 * notifications for them. Those flags hold current values only after DeliveryAddress or LiftInfo
 * has been read. EditAsync re-raises all properties after the base edit, which runs these getters
 * again. Missing or blank values fall back to "-", to empty strings or to localized placeholders.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Assistant.Data.Enums.Services;
using Assistant.Extensions;
using RENRILIO.Commands;
using RENRILIO.Extensions;
using RENRILIO.Localization.Facades;
using RENRILIO.MVVM.Navigation.Managers;
using Assistant.Resources;

namespace Assistant.ViewModel.TransportDocuments.Creating.Items.FilledSections
{
    public class FilledDeliveryCategoryItemViewModel : TransportDocumentCategoryItemViewModel
    {
        public FilledDeliveryCategoryItemViewModel(
            ILocalizationFacade localizationFacade,
            INavigationManager navigationManager,
            TransportDocumentCategoryItemViewModel section,
            ISafeCommand<TransportDocumentCategoryItemViewModel> propertyChangedCommand)
            : base(localizationFacade, navigationManager, section.CategoryEntity, propertyChangedCommand,
                section.CustomerAgentSection)
        {
        }

        public string DeliveryType => GetDeliveryType();

        public string DeliveryAddress => GetDeliveryAddress();

        public string LiftInfo => GetLiftInfo();

        public string DeliveryDetails => GetDeliveryDetails();

        /// <summary>
        /// These flags are not derived on read; they hold whatever the address and lift getters
        /// last wrote.
        /// </summary>
        public bool IsAddressFilled { get; set; }

        public bool HasLift { get; set; }

        public bool IsLiftFilled { get; set; }

        public override bool IsFilled => true;

        protected override async Task EditAsync(CancellationToken cancellationToken)
        {
            await base.EditAsync(cancellationToken);
            await RaiseAllPropertiesChanged();
        }

        private string GetDeliveryType()
        {
            // Only Delivery and DeliveryAndLifting are mapped; any other kind throws
            // ArgumentOutOfRangeException when DeliveryType is read.
            var deliveryKind = CategoryEntity.Sections.GetDeliveryKind();

            return deliveryKind switch
            {
                DeliveryKind.Delivery => Resources.Strings.TransportDocumentsDelivery,
                DeliveryKind.DeliveryAndLifting => Resources.Strings.TransportDocumentsDeliveryAndLift,
                _ => throw new ArgumentOutOfRangeException()
            };
        }

        private string GetDeliveryAddress()
        {
            string street = string.Empty;
            string building = string.Empty;
            // Entrance is optional and defaults to "-". Street and building start empty because
            // those two decide whether the address counts as filled.
            var entrance = "-";

            // The street text is the ToString of the value selected in "StreetId", not the raw
            // property value.
            var streetPropertyValue = CategoryEntity.GetProperty("StreetId").GetSelectedValueFromPropertyValues();
            if (streetPropertyValue != null)
            {
                street = streetPropertyValue.ToString();
            }

            var buildingProperty = CategoryEntity.GetProperty("Building");
            if (buildingProperty != null && buildingProperty.Value != null &&
                !string.IsNullOrWhiteSpace(buildingProperty.Value.ToString()))
            {
                building = buildingProperty.Value.ToString();
            }

            var entranceProperty = CategoryEntity.GetProperty("Entrance");
            if (entranceProperty != null && entranceProperty.Value != null &&
                !string.IsNullOrWhiteSpace(entranceProperty.Value.ToString()))
            {
                entrance = entranceProperty.Value.ToString();
            }

            // For example, street "Main" with a blank building gives false, and an empty string is
            // returned even though the formatted text was built.
            var isAddressFilled = !(string.IsNullOrEmpty(street) || string.IsNullOrEmpty(building));
            IsAddressFilled = isAddressFilled;
            RaisePropertyChanged(nameof(IsAddressFilled));

            // The arguments are passed to the localized format in the order street, building,
            // entrance.
            var fullAddressValue = string.Format(Resources.Strings.TransportDocumentsFullAddress,
                street, building, entrance);

            return isAddressFilled ? fullAddressValue : string.Empty;
        }

        private string GetLiftInfo()
        {
            var deliveryKind = CategoryEntity.Sections.GetDeliveryKind();
            // For plain Delivery the method returns before IsLiftFilled is assigned, so that flag
            // keeps its earlier value.
            HasLift = deliveryKind == DeliveryKind.DeliveryAndLifting;
            RaisePropertyChanged(nameof(HasLift));

            if (!HasLift)
            {
                return string.Empty;
            }

            var floor = string.Empty;
            var apartment = string.Empty;
            var liftType = "-";

            var floorProperty = CategoryEntity.GetProperty("Floor");
            if (floorProperty != null && floorProperty.Value != null &&
                !string.IsNullOrWhiteSpace(floorProperty.Value.ToString()))
            {
                floor = floorProperty.Value.ToString();
            }

            var apartmentProperty = CategoryEntity.GetProperty("Apartment");
            if (apartmentProperty != null && apartmentProperty.Value != null &&
                !string.IsNullOrWhiteSpace(apartmentProperty.Value.ToString()))
            {
                apartment = apartmentProperty.Value.ToString();
            }

            var liftTypeProperty =
                CategoryEntity.GetProperty("LiftTypeId").GetSelectedValueFromPropertyValues();
            if (liftTypeProperty != null)
            {
                liftType = liftTypeProperty.ToString();
            }

            // This point is reached only for DeliveryAndLifting, so the flag reduces to floor and
            // apartment both being non-empty; the lift type may stay "-".
            var isLiftFilled = !(deliveryKind == DeliveryKind.DeliveryAndLifting
             && (string.IsNullOrEmpty(floor)
             || string.IsNullOrEmpty(apartment)));
            IsLiftFilled = isLiftFilled;
            RaisePropertyChanged(nameof(IsLiftFilled));

            var liftUp = string.Format(Strings.TransportDocumentsFullLift, floor, apartment, liftType);
            
            return isLiftFilled ? liftUp : string.Empty;
        }

        private string GetDeliveryDetails()
        {
            // Until a delivery type is selected, the text shows the localized title wrapped with
            // '%' by WrapWithSeparator.
            var deliveryType = Resources.Strings.TransportDeliveryTypeTitle.WrapWithSeparator('%');
            var date = Resources.Strings.TransportDocumentsEmptyDate;
            var time = Resources.Strings.TransportDocumentsEmptyTime;

            var deliveryTypeProperty =
                CategoryEntity.GetProperty("DeliveryTypeId").GetSelectedValueFromPropertyValues();
            if (deliveryTypeProperty != null)
            {
                deliveryType = deliveryTypeProperty.ToString();
            }

            var deliveryDateProperty = CategoryEntity.GetProperty("Date");
            if (deliveryDateProperty != null && deliveryDateProperty.Value != null &&
                !string.IsNullOrWhiteSpace(deliveryDateProperty.Value.ToString()))
            {
            	date = deliveryDateProperty.Value.ToString();
            }

            // Unlike the date, the time only has to be non-null; its string form replaces the
            // placeholder even when it is blank.
            var deliveryTimeProperty = CategoryEntity.GetProperty("Time");
            if (deliveryTimeProperty?.Value != null)
            {
                time = deliveryTimeProperty.Value.ToString();
            }

            // The result takes the shape "type date, time", and each part falls back to its
            // placeholder on its own.
            return $"{deliveryType} {date}, {time}";
        }
    }
}
