/*
 * Turns the address fields of a delivery CategoryEntity into display strings for a preview item.
 * Every property looks up one named property in the Calc scope each time it is read, so nothing is
 * cached. Settlement and street take the Name of the property's selected value, while house,
 * corps, entrance, intercom code and travel notes take the text of the raw Value. Each result then
 * goes through ValueOfDefault.
 */
using Assistant.Extensions;
using Assistant.Resources;
using Assistant.Data.Entities.Documents.Services.Metadata;
using Assistant.Data.Enums.Services;
using RENRILIO.Localization.Facades;
using RENRILIO.Localization.ViewModels;

namespace Assistant.ViewModel.TransportDocuments.Preview.Items
{
    public class AddressItemViewModel : MvxLocalizableItemViewModel
    {
        /// <summary>
        /// This is the same CategoryEntity that DeliveryInfoItemViewModel also passes to
        /// LiftItemViewModel and DeliveryDateTypeItemViewModel, so all three read one shared set of
        /// properties. The "intercomCode" key is read here and in LiftItemViewModel.
        /// </summary>
        private readonly CategoryEntity _entity;

        /// <summary>
        /// Only stores the entity; each property reads it later, when the UI binds to it.
        /// </summary>
        public AddressItemViewModel(CategoryEntity entity, ILocalizationFacade localizationFacade) : base(localizationFacade)
        {
            _entity = entity;
        }

        /// <summary>
        /// Населенный пункт
        /// </summary>
        public string SettlementName => (_entity.GetProperty("SettlementId", ServicesScope.Calc).GetSelectedValueFromPropertyValues()?.Name).ValueOfDefault();

        /// <summary>
        /// Улица
        /// </summary>
        public string StreetName => (_entity.GetProperty("StreetId", ServicesScope.Calc).GetSelectedValueFromPropertyValues()?.Name).ValueOfDefault();

        /// <summary>
        /// Номер дома
        /// </summary>
        public string HouseNumber => (_entity.GetProperty("Building", ServicesScope.Calc)?.Value?.ToString()).ValueOfDefault();

        /// <summary>
        /// Корпус
        /// </summary>
        public string CorpsNumber => (_entity.GetProperty("Corps", ServicesScope.Calc)?.Value?.ToString()).ValueOfDefault();

        /// <summary>
        /// Подъезд
        /// </summary>
        public string Entrance => (_entity.GetProperty("Entrance", ServicesScope.Calc)?.Value?.ToString()).ValueOfDefault();

        /// <summary>
        /// Код домофона
        /// </summary>
        public string Code => (_entity.GetProperty("intercomCode", ServicesScope.Calc)?.Value?.ToString()).ValueOfDefault();

        /// <summary>
        /// Особенности проезда
        /// </summary>
        public string FeaturesOfRravel => (_entity.GetProperty("featuresOfTravel", ServicesScope.Calc)?.Value?.ToString()).ValueOfDefault();
    }
}
