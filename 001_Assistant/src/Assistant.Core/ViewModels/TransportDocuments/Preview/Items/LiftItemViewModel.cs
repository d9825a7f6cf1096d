/*
 * Shows the floor, apartment, lift type and intercom code for the lifting part of a delivery. Each
 * value is read from the category entity's Calc scope on every access and passed through
 * ValueOfDefault.
 */
using Assistant.Extensions;
using Assistant.Resources;
using Assistant.Data.Entities.Documents.Services.Metadata;
using Assistant.Data.Enums.Services;
using RENRILIO.Localization.Facades;
using RENRILIO.Localization.ViewModels;

namespace Assistant.ViewModel.TransportDocuments.Preview.Items
{
    public class LiftItemViewModel : MvxLocalizableItemViewModel
    {
        /// <summary>
        /// Shared with AddressItemViewModel and DeliveryDateTypeItemViewModel through
        /// DeliveryInfoItemViewModel. Code reads the same "intercomCode" key as
        /// AddressItemViewModel.Code, so both show the same value.
        /// </summary>
        private readonly CategoryEntity _entity;

        public LiftItemViewModel(CategoryEntity entity, ILocalizationFacade localizationFacade)
            : base(localizationFacade)
        {
            _entity = entity;
        }

        /// <summary>
        /// Этаж
        /// </summary>
        public string Floor => (_entity.GetProperty("Floor", ServicesScope.Calc)?.Value?.ToString()).ValueOfDefault();

        /// <summary>
        /// Квартира
        /// </summary>
        public string Apartment => (_entity.GetProperty("Apartment", ServicesScope.Calc)?.Value?.ToString()).ValueOfDefault();

        /// <summary>
        /// Лифт
        /// </summary>
        public string Elevator => (_entity.GetProperty("LiftTypeId", ServicesScope.Calc).GetSelectedValueFromPropertyValues()?.Name).ValueOfDefault();

        /// <summary>
        /// Код домофона
        /// </summary>
        public string Code => (_entity.GetProperty("intercomCode", ServicesScope.Calc)?.Value?.ToString()).ValueOfDefault();
    }
}
